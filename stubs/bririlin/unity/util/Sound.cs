// Stand-in for the port framework's sound classes. Nothing sounds; volumes, mutes and play
// states are kept for the callers to read back.
namespace bririlin.unity.util
{
	public class SoundBase
	{
		public const int STATE_STOP = 0;
		public const int STATE_PLAY = 2;
		public const int STATE_END = 3;

		private int state_ = STATE_STOP;

		public int GetState() { return state_; }

		// A sound that sounds nothing has no length, so it is at its end as soon as it starts.
		public void Play() { state_ = STATE_END; }

		public void Stop() { state_ = STATE_STOP; }
	}

	public class SoundPlayer
	{
		private static SoundPlayer instance_;
		private readonly int[] volume_ = new int[4];
		private readonly bool[] mute_ = new bool[4];

		public static SoundPlayer GetInstance()
		{
			if (instance_ == null) instance_ = new SoundPlayer();
			return instance_;
		}

		public void SetVolume(int channel, int volume) { volume_[channel] = volume; }
		public int GetVolume(int channel) { return volume_[channel]; }
		public void SetMute(int channel, bool mute) { mute_[channel] = mute; }
		public bool IsMute(int channel) { return mute_[channel]; }
	}
}
