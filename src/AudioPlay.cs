using UnityEngine;

public class AudioPlay {
	public static AudioSource sfx;

	/// <summary>
	/// Makes a source on a new object named for its clip. Channel 0 is a one-shot effect, 1 the
	/// music and 2 the scene's own sound; 1 and 2 loop. The caller plays it.
	/// </summary>
	public static AudioSource Audio (string clip, int channel){
		AudioSource source = new GameObject (clip).AddComponent<AudioSource> ();
		source.clip = Resources.Load<AudioClip> (clip);
		source.loop = channel > 0;
		return source;
	}
}
