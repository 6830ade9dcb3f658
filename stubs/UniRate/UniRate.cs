// Plain stand-in for the UniRate store-rating prompt: the prompt is printed, and the host answers it through Answer.
using System;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();
    public event Action OnPromptedForRating, OnUserAttemptToRate, OnUserDeclinedToRate, OnUserWantReminderToRate;

    public bool ShouldPromptForRating()
    {
        Console.WriteLine("prompt: rate this game? (rate / decline / remind)");
        if (OnPromptedForRating != null) OnPromptedForRating();
        return true;
    }

    // The player's answer: "rate", "decline" or "remind".
    public void Answer(string answer)
    {
        var e = answer == "rate" ? OnUserAttemptToRate : answer == "decline" ? OnUserDeclinedToRate : OnUserWantReminderToRate;
        if (e != null) e();
    }
}
