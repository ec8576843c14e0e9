// Stand-in for the engine's audio: AudioClip, AudioSource and AudioListener play nothing and keep
// their settings and a plain playing state; a source logs what it plays and when a playing one fades
// to silence.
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
		float m_volume = 1f;

		public float volume
		{
			get { return m_volume; }
			set
			{
				if (value <= 0f && m_volume > 0f && isPlaying)
					Debug.Log("Audio silent " + clip?.name);
				m_volume = value;
			}
		}
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Audio play " + clip?.name);
		}

		public void Pause()
		{
			isPlaying = false;
			Debug.Log("Audio pause " + clip?.name);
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
			Debug.Log("Audio sfx " + _clip?.name);
		}
	}
}
