// Stand-in for the port framework's KCoroutine: the game names the type (GameForm.Digging.cs) and
// calls none of its members.
namespace bririlin.unity.util
{
	public class KCoroutine
	{
	}
}
