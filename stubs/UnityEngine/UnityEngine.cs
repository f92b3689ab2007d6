// Stand-in for the Unity engine classes the game touches. Nothing is drawn; settings are kept,
// log lines go to standard error, and the Android bridge is absent (its calls throw, as off
// Android).
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			System.Console.Error.WriteLine(message is object[] a ? string.Join(" ", a) : message);
		}
	}

	public static class Input
	{
		// Fingers on the screen; the host sets it.
		public static int touchCount = 0;
	}

	public static class Random
	{
	}

	public struct Rect
	{
	}

	public class AndroidJavaObject : System.IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new System.Exception("no Java VM: " + className);
		}

		protected AndroidJavaObject() { }

		public T Call<T>(string method, params object[] args) { throw new System.Exception("no Java VM"); }
		public void Call(string method, params object[] args) { throw new System.Exception("no Java VM"); }
		public T Get<T>(string field) { throw new System.Exception("no Java VM"); }
		public T GetStatic<T>(string field) { throw new System.Exception("no Java VM"); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			throw new System.Exception("no Java VM: " + className);
		}
	}
}
