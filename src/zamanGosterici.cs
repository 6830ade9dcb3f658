using System;
using UnityEngine;

[Serializable]
public class zamanGosterici : MonoBehaviour
{
	public GUIText gText;

	public float timer = 62f;

	public bool kontrol;

	public int seconds;

	public int minutes;

	public bool finished;

	public GUISkin myskin;

	private AndroidJavaClass javaClass;

	public virtual void finish()
	{
		// Stops Update from counting down, so the shown time freezes and the time-up screen never
		// appears.
		finished = true;
		Debug.Log("finish called");
	}

	public virtual void Start()
	{
		javaClass = new AndroidJavaClass("com.landalor.cargame.AdMob");
		finished = false;
		Time.timeScale = 1f;
	}

	public virtual void Update()
	{
		if (!finished)
		{
			timer -= Time.deltaTime;
			if (timer < 0f)
			{
				// Clamping to zero keeps the display from going negative and lets the exact zero
				// test below succeed.
				timer = 0f;
			}
			// For example, 65.7 seconds gives seconds 5 and minutes 1, shown as 1:05.
			seconds = (int)(timer % 60f);
			minutes = (int)(timer / 60f);
			if (seconds < 10)
			{
				gText.text = minutes + ":0" + seconds;
			}
			else
			{
				gText.text = minutes + ":" + seconds;
			}
			if (timer == 0f)
			{
				kontrol = true;
				// A zero time scale makes deltaTime zero, freezing gameplay while the time-up box
				// stays shown.
				Time.timeScale = 0f;
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = myskin;
		if (kontrol)
		{
			GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), "Sorry Time is Up");
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 12, Screen.height / 5, Screen.width / 5, Screen.height / 12), "Restart Level"))
			{
				kontrol = false;
				javaClass.CallStatic("AdMobPatlat");
				// Time scale carries over a level load, so it is reset to 1 before reloading.
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
	}

	public virtual void Main()
	{
	}
}
