// Stand-in for the port framework's render material (bririlin.unity.graphics.Material): the game
// only holds one.
namespace bririlin.unity.graphics
{
	public class Material
	{
	}
}
