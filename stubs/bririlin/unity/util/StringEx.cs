// Stand-in for the port framework's StringEx: Java String methods on C# strings.
namespace bririlin.unity.util
{
	public static class StringEx
	{
		public static int Length(string s) { return s.Length; }
		public static char CharAt(string s, int i) { return s[i]; }
		public static byte[] GetBytes(string s) { return System.Text.Encoding.UTF8.GetBytes(s); }
		// Java's substring(begin).
		public static string SubstringJ(string s, int begin) { return s.Substring(begin); }
	}
}
