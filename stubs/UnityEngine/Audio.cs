// Stand-in for the engine's audio and animation components: nothing is heard or drawn, but sources
// play for their clip's length and animations record what they were told to play.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public AudioClip clip;
		AudioClip playing;
		double startTime;

		public void Play ()
		{
			playing = clip;
			startTime = Host.realTime;
		}

		/// <summary>
		/// For the clip's length, or until it is replaced when looping.
		/// </summary>
		public bool isPlaying {
			get { return playing != null && playing == clip && (loop || Host.realTime < startTime + clip.length); }
		}
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;

		public void Play (string animation)
		{
			lastPlayed = animation;
		}
	}
}
