namespace Assets.Scripts.data
{
	/// <summary>Kinds of the requests board's entries.</summary>
	public class Bbs
	{
		public enum KIND
		{
			BBS = 0,
			CONSIDR = 1,
		}
	}
}
