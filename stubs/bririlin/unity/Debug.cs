// Stand-in for the port framework's Debug (bririlin.unity), the log the framework's files reach
// without importing UnityEngine; it writes as UnityEngine.Debug does.
namespace bririlin.unity
{
	public static class Debug
	{
		public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
	}
}
