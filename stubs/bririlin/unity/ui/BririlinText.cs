// Stand-in for the port framework's text lookup (BririlinText): the localized text of a key,
// from the Language text table.
namespace bririlin.unity.ui
{
	public static class BririlinText
	{
		public static string LT(string key) { return bririlin.unity.util.Language.LT(key, string.Empty); }
	}
}
