// The host's scenes, built as the game's Unity scenes would hold them.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Scenes
{
    public static CarMovement car;
    public static zamanGosterici clock;

    /// <summary>
    /// Runs as Application.sceneLoader after the old scene was cleared. Only names like "Level 3"
    /// get a car and clock; any other scene stays empty, with both left null.
    /// </summary>
    public static void Build(string name)
    {
        Console.WriteLine("scene: " + name);
        car = null;
        clock = null;
        if (!Regex.IsMatch(name, @"^Level \d+$")) return;

        var body = new GameObject("car");
        body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>().Play();
        car = body.AddComponent<CarMovement>();
        car.wheelFL = Wheel("FL", out car.wheelFLtrans);
        car.wheelFR = Wheel("FR", out car.wheelFRtrans);
        car.wheelRL = Wheel("RL", out car.wheelRLtrans);
        car.wheelRR = Wheel("RR", out car.wheelRRtrans);
        car.light1 = new GameObject("light1").AddComponent<Light>();
        car.light2 = new GameObject("light2").AddComponent<Light>();
        car.camlight = new GameObject("camlight").AddComponent<Light>();
        car.timerText = new GameObject("timerText").AddComponent<GUIText>();
        // Each public CarMovement field typed exactly Texture, AudioClip or GUISkin gets a new
        // object named after the field, so GUI entries and played sounds print that field's name.
        foreach (var f in typeof(CarMovement).GetFields())
            if (new[] { typeof(Texture), typeof(AudioClip), typeof(GUISkin) }.Contains(f.FieldType))
            {
                var art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                art.name = f.Name;
                f.SetValue(car, art);
            }
        // Every level gets these same values, whatever its number.
        car.timer = 12;
        car.maxStar = 12;
        car.midStar = 8;
        car.minStar = 4;
        car.whitebox = 3;
        // A static field, so the value stays for later scenes too.
        SplineController._Duration = 1;

        var clockObject = new GameObject("clock");
        clock = clockObject.AddComponent<zamanGosterici>();
        clock.gText = clockObject.AddComponent<GUIText>();
        clock.myskin = new GUISkin { name = "myskin" };
    }

    /// <summary>
    /// The mesh transform is a separate object, not linked to the collider, so moving or turning
    /// one leaves the other unchanged.
    /// </summary>
    static WheelCollider Wheel(string name, out Transform mesh)
    {
        var wheel = new GameObject("wheel" + name).AddComponent<WheelCollider>();
        wheel.radius = 0.3f;
        wheel.suspensionDistance = 0.2f;
        wheel.transform.position = new Vector3(0, 0.5f, 0);
        mesh = new GameObject("mesh" + name).transform;
        return wheel;
    }
}
