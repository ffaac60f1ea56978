/*
 * Plays one-shot sound clips from Resources when audio is on; OnStart must run first, because it
 * adds the AudioSource that PlayAudio uses.
 */
using UnityEngine;
using WelbeTec.DesignPattern;

public class SoundManager : MonoSingleton<SoundManager>
{
	private AudioSource mSource;

	public bool IsBGMEnable { get; private set; } = true;
	public bool IsAudioEnable { get; private set; } = true;

	public void OnStart()
	{
		mSource = gameObject.AddComponent<AudioSource>();
	}

	public void BGMEnable(bool isEnable)
	{
		IsBGMEnable = isEnable;
	}

	public void AudioEnable(bool isEnable)
	{
		IsAudioEnable = isEnable;
	}

	// Resources "Sound/<no>" played once.
	public void PlayAudio(int no)
	{
		if (IsAudioEnable) mSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + no));
	}
}
