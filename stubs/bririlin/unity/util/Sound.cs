// Stand-in for the port framework's sound classes. Nothing sounds, so a sound is always stopped;
// volumes are kept for the callers to read back.
namespace bririlin.unity.util
{
	public class SoundBase
	{
		public const int STATE_STOP = 0;

		public int GetState() { return STATE_STOP; }
	}

	public class SoundPlayer
	{
		private static SoundPlayer instance_;
		private readonly int[] volume_ = new int[4];

		public static SoundPlayer GetInstance()
		{
			if (instance_ == null) instance_ = new SoundPlayer();
			return instance_;
		}

		public void SetVolume(int channel, int volume) { volume_[channel] = volume; }
		public int GetVolume(int channel) { return volume_[channel]; }
		public void SetMute(int channel, bool mute) { }
	}
}
