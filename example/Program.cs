// The host example: plays Unity's part for the game's scripts on an 800 x 480 screen,
// driven by commands on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;

// Runs the game's scripts without Unity: with the invariant culture, so numbers parse and print
// with a dot, it sets the screen, makes Scenes.Build the scene loader, asks MadLevel for the level
// named by the first argument ("Level 1" if none) and runs one frame. Each input line is then a
// command. Touch commands only queue finger changes, and only "wait" advances frames and prints
// the state.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Screen.width = 800;
Screen.height = 480;
Application.sceneLoader = Scenes.Build;
MadLevel.LoadLevelByName(args.Length > 0 ? args[0] : "Level 1");
Engine.Frame();

string line;
while ((line = Console.ReadLine()) != null)
{
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (w.Length > 0 ? w[0] : "")
        {
            case "down": Input.Press(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            case "move": Input.Move(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            case "up": Input.Lift(int.Parse(w[1])); break;
            case "wait":
                // Frames last 0.02 s, so "wait 1" runs 50 frames, while "wait 0.01" rounds to 0
                // and only prints. The count ignores Time.timeScale, which scales each frame's
                // game time.
                for (int i = 0; i < Math.Round(float.Parse(w[1]) / 0.02); i++) Engine.Frame();
                Show();
                break;
            case "enter":
            case "exit":
                // The trigger object joins the scene and stays there until the next scene load.
                var trigger = new GameObject(w[1]) { tag = w[1] }.AddComponent<Collider>();
                Scenes.car.gameObject.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", trigger);
                break;
            case "finish": Scenes.clock.gameObject.SendMessage("finish"); break;
            case "rate": UniRate.Instance.Answer(w[1]); break;
            case "rpm": foreach (var wheel in Wheels()) wheel.rpm = float.Parse(w[1]); break;
            case "lift": foreach (var wheel in Wheels()) wheel.transform.position = new Vector3(0, float.Parse(w[1]), 0); break;
            default: Console.WriteLine("not a command: " + line); break;
        }
    }
    catch (SystemException)
    {
        // Missing words, unparsable numbers, an unknown finger id or no car in the scene all throw
        // here; the command is reported and reading goes on.
        Console.WriteLine("not a command here: " + line);
    }
}

static WheelCollider[] Wheels()
{
    var c = Scenes.car;
    return new[] { c.wheelFL, c.wheelFR, c.wheelRL, c.wheelRR };
}

static void Show()
{
    Console.WriteLine("scene: " + Application.loadedLevelName);
    Console.WriteLine("gui: " + string.Join(", ", GUI.drawn));
    var c = Scenes.car;
    // Scenes other than levels have no car, so only the scene and GUI lines are printed.
    if (c == null) return;
    Console.WriteLine("timer: " + c.timerText.text + "  clock: " + Scenes.clock.gText.text + "  steer: " + c.wheelFL.steerAngle);
    Console.WriteLine("motor: " + string.Join(" ", Wheels().Select(x => x.motorTorque)) + "  brake: " + string.Join(" ", Wheels().Select(x => x.brakeTorque)));
    Console.WriteLine("wheel meshes (spin turn y): " + string.Join(", ", new[] { c.wheelFLtrans, c.wheelFRtrans, c.wheelRLtrans, c.wheelRRtrans }
        .Select(t => t.localEulerAngles.x + " " + t.localEulerAngles.y + " " + t.position.y)));
    Console.WriteLine("lights: " + c.light1.intensity + " " + c.light2.intensity + " " + c.camlight.intensity + "  pitch: " + c.audio.pitch
        + "  audio playing: " + c.audio.isPlaying + "  whitebox: " + c.whitebox + "  timeScale: " + Time.timeScale);
}
