// Stand-in for the port framework's stage type (bririlin.unity.ui.Stage); only named by an alias.
namespace bririlin.unity.ui
{
	public class Stage
	{
	}
}
