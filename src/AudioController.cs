/*
 * Keeps two channels of audio sources, sound streams and music, and registers each source when it
 * is played and drops it when it is stopped. Init loads the enabled flags and volumes from
 * PlayerPrefs, and each setter writes its value back. A channel's applied volume is its stored
 * volume times zero or one, so disabling a channel mutes its sources without losing the level.
 * Init must run first because it creates the lists and the paused set that the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AudioController {

	/// <summary>
	/// These defaults hold when PlayerPrefs has no saved value; Init overwrites them from any
	/// stored keys.
	/// </summary>
	private static bool sounds_enabled	= true;
	private static bool music_enabled	= true;

	private static float sounds_volume	= 1.0f;
	private static float music_volume	= 1.0f;

	private static List<AudioSource> streams;
	private static List<AudioSource> musics;
	/// <summary>
	/// Holds sources that were playing when paused, and both channels share it; PlayStream and
	/// PlayMusic remove their source so a later resume does not restart it.
	/// </summary>
	private static HashSet<AudioSource> paused;


	public static void Init() {
		// Flags are stored as ints, and any stored value other than 1 reads as disabled.
		if ( PlayerPrefs.HasKey("music_enabled") )		music_enabled	= PlayerPrefs.GetInt("music_enabled") == 1;
		if ( PlayerPrefs.HasKey("sounds_enabled") )		sounds_enabled	= PlayerPrefs.GetInt("sounds_enabled") == 1;

		if ( PlayerPrefs.HasKey("music_volume") )		music_volume	= PlayerPrefs.GetFloat("music_volume");
		if ( PlayerPrefs.HasKey("sounds_volume") )		sounds_volume	= PlayerPrefs.GetFloat("sounds_volume");


		streams = new List<AudioSource>();
		musics	= new List<AudioSource>();
		paused	= new HashSet<AudioSource>();
	}
	
	/// <summary>
	/// Stops and forgets the registered streams and music; one-shot clips from PlaySound are not
	/// tracked, so they are not stopped.
	/// </summary>
	public static void Release() {
		ReleaseSources(streams);
		ReleaseSources(musics);
	}

	private static void ReleaseSources(List<AudioSource> sources) {
		foreach (AudioSource source in sources) {
			source.Stop();
		}
		sources.Clear();
	}

	
	public static bool IsSoundsEnabled() {
		return sounds_enabled;
	}

	public static bool IsMusicEnabled() {
		return music_enabled;
	}
	
	public static void EnableSounds(bool enable) {
		sounds_enabled = enable;
		// Reapplying the stored volume pushes the new flag to live sources: disabling gives volume
		// 0, and enabling restores the saved level.
		SetSoundsVolume(sounds_volume);
		
		PlayerPrefs.SetInt("sounds_enabled", enable ? 1 : 0);
	}

	public static void EnableMusic(bool enable) {
		music_enabled = enable;
		SetMusicVolume(music_volume);
		
		PlayerPrefs.SetInt("music_enabled", enable ? 1 : 0);
	}
	
	public static void SetSoundsVolume(float volume = 1.0f) {
		sounds_volume = volume;
		
		// For example, a saved volume of 0.8 with sounds disabled sets every stream to 0.8 * 0 =
		// 0, while 0.8 is still what gets saved.
		SetVolume(streams, sounds_volume * ((sounds_enabled) ? 1 : 0));
		PlayerPrefs.SetFloat("sounds_volume", volume);

	}

	public static void SetMusicVolume(float volume = 1.0f) {
		music_volume = volume;
		
		SetVolume(musics, music_volume * ((music_enabled) ? 1 : 0));
		PlayerPrefs.SetFloat("music_volume", volume);
	}


	private static void PauseSource(AudioSource source) {
		// A source that is already paused keeps its earlier mark, because pausing it again leaves
		// the set unchanged.
		if (source.isPlaying)
			paused.Add(source);
		source.Pause();
	}

	/// <summary>
	/// Pausing pauses every source and marks those that were playing. Resuming calls Play on the
	/// marked sources only when the channel is enabled, so disabled sources stay silent and
	/// finished ones are not replayed.
	/// </summary>
	private static void PauseSources(List<AudioSource> sources, bool pause, bool enabled) {
		foreach (AudioSource source in sources) {
			if (pause) 		PauseSource(source);
			else {
				if ( enabled && paused.Remove(source) )
					source.Play();
			}
		}
	}

	public static void PauseStreams(bool pause) {
		PauseSources(streams, pause, sounds_enabled);
	}

	public static void PauseMusics(bool pause) {
		PauseSources(musics, pause, music_enabled);
	}

	public static void Pause(bool pause) {
		PauseStreams(pause);
		PauseMusics(pause);
	}

	private static void SetVolume(List<AudioSource> sources, float volume) {
		foreach (AudioSource source in sources) {
			source.volume = volume;
		}
	}




	private static void AddStream(AudioSource stream) {
		// The list check keeps a source from being registered twice when it is played again.
		if (!ExistsStream(stream))
			streams.Add(stream);
	}
	
	private static bool ExistsStream(AudioSource stream) {
		return streams.Contains(stream);
	}

	private static void RemoveStream(AudioSource stream) {
		if (ExistsStream(stream))
			streams.Remove(stream);
	}

	
	
	
	public static void PlayStream(AudioSource stream, AudioClip clip = null, bool loop = false) {
		if (clip != null)
			stream.clip = clip;

		stream.loop = loop;
		// The volume is set here because a source that is not yet registered was missed by the
		// last SetSoundsVolume call.
		stream.volume = sounds_volume * ((sounds_enabled) ? 1 : 0);
		stream.Play();
		paused.Remove(stream);

		
		AddStream(stream);
	}

	public static void PauseStream(AudioSource stream) {
		PauseSource(stream);
	}

	public static void StopStream(AudioSource stream) {
		stream.Stop ();

		RemoveStream(stream);
	}
	
	
	
	private static void AddMusic(AudioSource music) {
		if (!ExistsMusic(music))
			musics.Add(music);
	}
	
	private static bool ExistsMusic(AudioSource music) {
		return musics.Contains(music);
	}
	
	private static void RemoveMusic(AudioSource music) {
		if (ExistsMusic(music))
			musics.Remove(music);
	}

	
	public static void PlayMusic(AudioSource music, AudioClip clip = null, bool loop = true) {
		if (clip != null)
			music.clip = clip;
		
		music.volume = music_volume * ((music_enabled) ? 1 : 0);

		music.loop = loop;
		music.Play();
		paused.Remove(music);
		
		AddMusic(music);
	}

	public static void PauseMusic(AudioSource music) {
		PauseSource(music);
	}
	
	public static void StopMusic(AudioSource music) {
		music.Stop ();

		RemoveMusic(music);
	}




	
	/// <summary>
	/// One-shot sounds are never registered, so once started they ignore pause, volume changes and
	/// Release.
	/// </summary>
	public static void PlaySound(AudioClip clip, Vector3 point = default(Vector3)) {
		if (!sounds_enabled)
			return;

		AudioSource.PlayClipAtPoint(clip, point, sounds_volume);
	}
}
