// Stand-in for the port framework's Singleton<T>: one shared instance made on first use.
namespace bririlin.unity.util
{
	public class Singleton<T> where T : new()
	{
		private static T instance_;

		public static T Instance
		{
			get
			{
				if (instance_ == null) instance_ = new T();
				return instance_;
			}
		}
	}
}
