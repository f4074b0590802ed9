/*
 * Wraps one lazily added AudioSource for a sound that activates its object to play and deactivates
 * it once playback ends.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioSource		sound_audio;

	private SoundMgr.eTYPE m_type;

	public void Init( SoundMgr.eTYPE _type, string _path )
	{
		// Runs once: a second call keeps the first source and clip. A missing clip leaves the
		// source with no clip.
		if( null != sound_audio )
			return;

		m_type = _type;
		sound_audio = gameObject.AddComponent<AudioSource>();

		var clip = ResUtil.LoadAudioClip( _path );
		if( null == clip )
			return;
		
		sound_audio.clip = clip;
	}

	public void Stop()
	{
		if( null == sound_audio )
			return;
		sound_audio.Stop();
	}

	public void SetVolume( float _volume )
	{
		if( null == sound_audio )
			return;
		sound_audio.volume = _volume;
	}

    public void Play(bool _isloop, float _volume)
	{
		if( null == sound_audio )
			return;
        gameObject.SetActive(true);
        // A spatialBlend of 0 plays the sound fully 2D.
        sound_audio.spatialBlend = 0f;
		sound_audio.loop = _isloop;

		sound_audio.volume = _volume;
		sound_audio.Play();
	}

	void Update()
	{
		if( null == sound_audio )
			return;
		
		if( false == sound_audio.isPlaying )
		{
			gameObject.SetActive( false );
		}
	}
}
