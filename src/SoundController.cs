/*
 * Plays the game's audio: one-shot effects, scene background music, and looping police siren and
 * voice-over routines. Other scripts reach it through Static. The "SOUND_ON" and "MUSIC_ON"
 * preferences, both off by default, decide what is muted. In the Ingame scene, four chase
 * sub-modes get the police-chase music plus the siren and voice-over coroutines, and all other
 * modes get the ordinary music.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

	public AudioClip Slider;

	public AudioClip clickSound;

	public AudioClip CarCrashSound;

	public AudioClip coinHitSound;

	public AudioClip pickUpSound;

	/// <summary>
	/// Assigned in Start, so it points at the instance whose Start ran most recently.
	/// </summary>
	public static SoundController Static;

	public AudioSource[] audioSources;

	public AudioSource boostAudioControl;

	public GameObject BgSoundsObj;
	public GameObject BgSoundsObjPoliceChase;

	public AudioSource voiceOvers;
	public AudioClip VO1;
	public AudioClip VO2;
	public AudioClip VO3;
	public AudioClip VO4;
	public AudioClip VO5;
	public AudioSource policeSirenAS;

	Coroutine voiceOversRoutine;
	Coroutine sirenRoutine;

	const float VOLUME = 0.15f;

	void Start () {
		Static = this;

		// Build indices 0 and 1 get no background music.
		if (Application.loadedLevel < 2) {
			BgSoundsObj.SetActive (false);
			if (BgSoundsObjPoliceChase != null) {
				BgSoundsObjPoliceChase.SetActive (false);
			}
		}

		if (Application.loadedLevelName == "Ingame") {
			if (PlayerPrefs.GetInt ("MUSIC_ON", 0) == 1) {
				if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
				    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_COINS ||
				    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
				    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE) {
					
					Static.BgSoundsObjPoliceChase.SetActive (true);
					Static.BgSoundsObj.SetActive (false);

					if (voiceOvers != null) {

						PlayVoiceOvers ();
						PlayPoliceSiren ();
					}
				} else {
					Static.BgSoundsObjPoliceChase.SetActive (false);
					Static.BgSoundsObj.SetActive (true);
				}
			} else {
				BgSoundsObj.SetActive (false);
				if (BgSoundsObjPoliceChase != null) {
					BgSoundsObjPoliceChase.SetActive (false);
				}
			}
		}

		if (policeSirenAS != null) {
			policeSirenAS.volume = 0.075f;
		}

		// Every effect source is set to the fixed volume. Mute, not volume, is what the sound
		// preferences change.
		boostAudioControl.volume = VOLUME;
		for (int i = 0; i < audioSources.Length; i++) {
			audioSources [i].volume = VOLUME;
		}
		if (voiceOvers != null) {
			voiceOvers.volume = 0.2f;
		}

	}

	void OnDisable(){
		if (voiceOversRoutine != null) {
			StopCoroutine (voiceOversRoutine);
		}
		if (sirenRoutine != null) {
			StopCoroutine (sirenRoutine);
		}
	}

	public void PlayButtonClickSFX(){
	}
		
	/// <summary>
	/// OnEnable runs before Start, so muting is applied before Start sets the volumes.
	/// </summary>
	void OnEnable(){
		if (PlayerPrefs.GetInt ("SOUND_ON", 0) == 1) {
			UpdateVolumes (0.125f);
		} else {
			UpdateVolumes (0f);
		}
		boostAudioControl.enabled = false;
	}

	public void PlayCarCrashSound(){
		swithAudioSources (CarCrashSound);
	}

	public void PlayClickSound(){
		swithAudioSources (clickSound);
	}

	public void playCoinHit(){
		swithAudioSources (coinHitSound);
	}

	public void PlayPowerPickUp(){
		swithAudioSources (pickUpSound);
	}

	public void PlaySlider(){
	}

	/// <summary>
	/// The parameter hides the constant of the same name. Only zero versus non-zero matters, so
	/// 0.125 behaves the same as any other positive value.
	/// </summary>
	public void UpdateVolumes(float VOLUME){
		if (VOLUME == 0f) {
			if (PlayerPrefs.GetInt ("MUSIC_ON", 0) == 0) {
				BgSoundsObj.SetActive (false);
				if (BgSoundsObjPoliceChase != null) {
					BgSoundsObjPoliceChase.SetActive(false);
				}
			}

			if (PlayerPrefs.GetInt ("SOUND_ON", 0) == 0) {
				boostAudioControl.mute = true;
				for (int i = 0; i < audioSources.Length; i++) {
					audioSources [i].mute = true;
				}
				if (voiceOvers != null) {
					voiceOvers.mute = true;
				}
				if (policeSirenAS != null) {
					policeSirenAS.mute = true;
				}
			}
		} else {
			if (PlayerPrefs.GetInt ("SOUND_ON", 0) == 1) {
				boostAudioControl.mute = false;
				for (int i = 0; i < audioSources.Length; i++) {
					audioSources [i].mute = false;
				}
				if (voiceOvers != null) {
					voiceOvers.mute = false;
					policeSirenAS.mute = false;
				}
			}
			if (Application.loadedLevelName == "Ingame") {
				if (PlayerPrefs.GetInt ("MUSIC_ON", 0) == 1) {
					if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
						MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_COINS ||
					    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
					    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE) {
						BgSoundsObjPoliceChase.SetActive (true);
						BgSoundsObj.SetActive (false);
					} else {
						BgSoundsObj.SetActive (true);
						BgSoundsObjPoliceChase.SetActive (false);
					}
				} else {
					BgSoundsObj.SetActive (false);
					BgSoundsObjPoliceChase.SetActive (false);
				}
			}
		}

	}

	public void PlayPoliceSiren(){
		if (sirenRoutine != null) {
			StopCoroutine (sirenRoutine);
		}
		sirenRoutine = StartCoroutine (PlayRandomSiren ());
	}
	public void PlayVoiceOvers(){
		if (voiceOversRoutine != null) {
			StopCoroutine (voiceOversRoutine);
		}
		voiceOversRoutine = StartCoroutine (PlayRandomVoiceOvers ());
	}
	IEnumerator PlayRandomSiren(){
		while (true) {
			// The int overload returns 1 to 99. Values 1 to 49 (49 of 99) wait 8 s and the rest
			// wait 6 s before the siren plays.
			float rand = Random.Range (1, 100);
			if (rand < 50) {
				yield return new WaitForSeconds (8f);
			} else {
				yield return new WaitForSeconds (6f);
			}
			policeSirenAS.Play ();
		}
	}
	IEnumerator PlayRandomVoiceOvers(){
		while (true) {
			yield return new WaitForSeconds (8f);
			// Gives ints 1 to 999. Clips VO1 to VO4 take 199 or 200 values each, and VO5 takes 800
			// to 999.
			float rand = Random.Range (1, 1000);
			if (rand < 200) {
				voiceOvers.PlayOneShot (VO1);
			} else if (rand < 400) {
				voiceOvers.PlayOneShot (VO2);
			} else if (rand < 600) {
				voiceOvers.PlayOneShot (VO3);
			} else if (rand < 800) {
				voiceOvers.PlayOneShot (VO4);
			} else {
				voiceOvers.PlayOneShot (VO5);
			}
		}
	}

	/// <summary>
	/// Needs at least two sources. A second effect starting while the first source plays goes to
	/// source 1, so the two can overlap.
	/// </summary>
	void swithAudioSources(AudioClip clip){
		if (audioSources [0].isPlaying) {
			audioSources [1].PlayOneShot (clip);
		} else {
			audioSources [0].PlayOneShot (clip);
		}
	}
}
