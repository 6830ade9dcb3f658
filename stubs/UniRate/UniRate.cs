// Plain stand-in for the UniRate store-rating prompt: the prompt is printed, and the host answers it through Answer.
using System;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();
    public event Action OnPromptedForRating, OnUserAttemptToRate, OnUserDeclinedToRate, OnUserWantReminderToRate;
    bool shown;

    public bool ShouldPromptForRating()
    {
        Console.WriteLine("prompt: rate this game? (rate / decline / remind)");
        shown = true;
        if (OnPromptedForRating != null) OnPromptedForRating();
        return true;
    }

    // The player's answer to the prompt on screen: "rate", "decline" or "remind".
    public void Answer(string answer)
    {
        if (!shown) { Console.WriteLine("prompt: none shown"); return; }
        shown = false;
        var e = answer == "rate" ? OnUserAttemptToRate : answer == "decline" ? OnUserDeclinedToRate
            : answer == "remind" ? OnUserWantReminderToRate : null;
        if (e != null) e();
    }
}
