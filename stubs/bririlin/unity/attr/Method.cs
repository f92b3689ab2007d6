// Stand-in for the port framework's Method attribute (marks a method for the framework).
namespace bririlin.unity.attr
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class Method : System.Attribute
	{
	}
}
