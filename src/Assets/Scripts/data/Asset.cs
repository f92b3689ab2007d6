namespace Assets.Scripts.data
{
	/// <summary>Tags of the talk rows (Talk.txt) that the residents' events and rewards use.</summary>
	public class Asset
	{
		public enum TALK
		{
			TALK_GET_MONEY = 600,
			TALK_GET_MONEY_HAPPEN = 601,
			TALK_GET_CHIP = 602,
			TALK_GET_ANIMAL = 603,
			TALK_GET_INVEST = 604,
			TALK_GET_RESEARCH = 605,
			TALK_GET_BBS_A = 606,
			TALK_GET_BBS_B = 607,
			TALK_GET_NEW_CHALLENGE = 608,
			TALK_GET_ITEM = 609,
			TALK_GET_BLOCK = 610,
			TALK_EVENT_OLD_MALE = 611,
			TALK_EVENT_YOUNG_MALE = 612,
			TALK_EVENT_OLD_FEMALE = 613,
			TALK_EVENT_YOUNG_FEMALE = 614,
		}
	}
}
