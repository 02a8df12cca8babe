// Stand-in for the Unity engine (UnityEngine): audio. Nothing sounds; a source keeps its clip and
// plays for the clip's length (at its pitch) in real (unscaled) time, as Unity's audio does.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float startTime, startOffset;

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && (clip == null || (pitch != 0f && (Time.unscaledTime - startTime) * Mathf.Abs(pitch) >= clip.length - startOffset)))
				{
					playing = false;
					startOffset = 0f;
				}
				return playing;
			}
		}

		public float time
		{
			get
			{
				if (!isPlaying)
					return startOffset;
				float t = startOffset + (Time.unscaledTime - startTime) * Mathf.Abs(pitch);
				return loop && clip != null && clip.length > 0f ? t % clip.length : t;
			}
			set
			{
				startOffset = value;
				startTime = Time.unscaledTime;
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
			startOffset = 0f;
		}

		void OnEnable()
		{
			if (playOnAwake && !playing)
				Play();
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
