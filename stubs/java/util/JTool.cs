// Stand-in for the port framework's JTool.MakeArray: Java-style rectangular arrays
// (new T[a][b]...) built as jagged arrays; the innermost elements keep their default values.
namespace java.util
{
	public static class JTool
	{
		public static T MakeArray<T>(params int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static System.Array Make(System.Type type, int[] dims, int depth)
		{
			System.Type elem = type.GetElementType();
			System.Array a = System.Array.CreateInstance(elem, dims[depth]);
			if (depth + 1 < dims.Length && elem.IsArray)
			{
				for (int i = 0; i < dims[depth]; i++) a.SetValue(Make(elem, dims, depth + 1), i);
			}
			return a;
		}
	}
}
