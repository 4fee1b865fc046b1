using UnityEngine;

/// <summary>
/// One in each scene: the game-play music and the effects. The music and sound (effects) volumes
/// are static game state, so they carry over to the next scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioSource musicSource;
	public AudioSource fxSource;
	public AudioClip buttonClicked, levelComplete, levelFail, dialogueBox, meatPick, applePick;

	static float music = 1;

	public float musicValue
	{
		get { return music; }
	}

	public float soundValue
	{
		get { return MyGlobalVariables.fxValue; }
	}

	void Awake()
	{
		musicSource.volume = music;
		fxSource.volume = MyGlobalVariables.fxValue;
	}

	public void MusicValueChanged(float value)
	{
		music = value;
		musicSource.volume = value;
	}

	public void SoundValueChanged(float value)
	{
		MyGlobalVariables.fxValue = value;
		fxSource.volume = value;
	}

	public void PlayGP()
	{
		musicSource.Play ();
	}

	public void PauseGP()
	{
		musicSource.Pause ();
	}

	public void StopGP()
	{
		musicSource.Stop ();
	}

	public void PlayButtonClickedSound()
	{
		PlayEffect (buttonClicked);
	}

	public void PlayLevelComplete()
	{
		PlayEffect (levelComplete);
	}

	public void PlayLevelFail()
	{
		PlayEffect (levelFail);
	}

	public void DialogueBoxSound()
	{
		PlayEffect (dialogueBox);
	}

	public void PlayMeatPick()
	{
		PlayEffect (meatPick);
	}

	public void PlayApplePick()
	{
		PlayEffect (applePick);
	}

	void PlayEffect(AudioClip clip)
	{
		fxSource.clip = clip;
		fxSource.Play ();
	}
}
