// Stand-in for the port framework's render material (bririlin.unity.graphics.Material): a name.
namespace bririlin.unity.graphics
{
	public class Material
	{
		public string name;
	}
}
