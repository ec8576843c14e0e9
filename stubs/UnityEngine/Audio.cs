// Stand-in for the engine's audio: AudioClip, AudioSource and AudioListener play nothing and keep
// their settings and a plain playing state.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }

		internal static AudioClip Blank(string _name)
		{
			AudioClip c = new AudioClip();
			c.name = _name;
			c.length = 1f;
			return c;
		}

		public bool LoadAudioData()
		{
			return true;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		internal AudioClip lastOneShot;
		internal int oneShots;

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip _clip)
		{
			PlayOneShot(_clip, 1f);
		}

		public void PlayOneShot(AudioClip _clip, float _volumeScale)
		{
			lastOneShot = _clip;
			oneShots++;
		}
	}
}
