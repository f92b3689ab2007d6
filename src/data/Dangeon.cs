/*
 * Stores one dungeon's settings: an id, a kind, a difficulty, six terrain weights, a norma_ target
 * and a time_ value. Init zeroes the fields, and MakeRandom and SettingDifficulty then fill them
 * with fixed values.
 */
namespace data
{
	public class Dangeon
	{
		public int id_;
		public int kind_;
		public int dif_;
		public int per_sand_;
		public int per_tresure_;
		public int per_cracks_;
		public int per_magma_;
		public int per_water_;
		public int per_unbreakable_;
		public int norma_;
		public int time_;

		public Dangeon()
		{
			this.Init();
		}

		/// <summary>
		/// norma_ isn't reset here, so it keeps any earlier value.
		/// </summary>
		public void Init()
		{
			this.id_ = 0;
			this.kind_ = 0;
			this.dif_ = 0;
			this.per_sand_ = 0;
			this.per_tresure_ = 0;
			this.per_cracks_ = 0;
			this.per_magma_ = 0;
			this.per_water_ = 0;
			this.per_unbreakable_ = 0;
			this.time_ = 0;
		}

		public void SetPercentage(int sand, int tresure, int cracks, int magma, int water, int unbreakable)
		{
			this.per_sand_ = sand;
			this.per_tresure_ = tresure;
			this.per_cracks_ = cracks;
			this.per_magma_ = magma;
			this.per_water_ = water;
			this.per_unbreakable_ = unbreakable;
		}

		public void MakeRandom()
		{
			// Every call sets the same fixed weights and norma_ 200; nothing here varies between
			// calls.
			int sand = 9999;
			int tresure = 2;
			int cracks = 24;
			int magma = 10;
			int water = 5;
			int unbreakable = 1;
			this.SetPercentage(sand, tresure, cracks, magma, water, unbreakable);
			this.norma_ = 200;
		}

		public void SettingDifficulty()
		{
			// time_ is always 100, whatever dif_ holds.
			this.time_ = 100;
		}
	}
}
