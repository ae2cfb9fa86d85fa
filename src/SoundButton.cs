/*
 * Switches all game audio on or off by pausing the AudioListener, stores the choice in PlayerPrefs
 * as 1 or 0 under "soundEnabled", and shows a localised on or off label in a child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
	bool soundEnabled = true;
	Text textField;

	void Start()
	{
		// Without a saved value, sound stays on and the listener's pause state is left untouched.
		if (PlayerPrefs.HasKey("soundEnabled"))
		{
			soundEnabled = PlayerPrefs.GetInt("soundEnabled") == 1;
			AudioListener.pause = !soundEnabled;
		}

		textField = GetComponentInChildren<Text>();

		SetText();
	}

	public void ToggleSound()
	{
		soundEnabled = !soundEnabled;

		AudioListener.pause = !soundEnabled;

		SetText();

		int val = soundEnabled == false ? 0 : 1;

		PlayerPrefs.SetInt("soundEnabled", val);
		PlayerPrefs.Save();
	}

	void SetText()
	{
		string sound = Loca.Get("sound");
		string on = Loca.Get("on");
		string off = Loca.Get("off");

		textField.text = soundEnabled == false ? sound + " " + off : sound + " " + on;
	}
}
