// Stand-in for the port framework's KCoroutine: a routine stepped once per call.
namespace bririlin.unity.util
{
	public class KCoroutine
	{
		private readonly System.Collections.IEnumerator routine_;

		public KCoroutine(System.Collections.IEnumerator routine) { routine_ = routine; }

		// Runs the routine to its next yield; false once it has ended.
		public bool Step() { return routine_ != null && routine_.MoveNext(); }
	}
}
