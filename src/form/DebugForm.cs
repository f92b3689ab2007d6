/*
 * Runs an in-game debug menu of seven pages, from 0 to 6, that edits live game state and opens
 * other forms. Update runs each frame and reads keys. Each page block steps an index, base_index,
 * through an else-if chain, so only the branch whose position equals select_ handles input; it
 * then applies up/down and the soft labels. Draw builds the page's {label, value} rows from
 * GetTextPage1..7, paints them with touch areas, and adds page-specific previews: balloons,
 * character animations, animals or image atlases. Touches write the chosen row back through
 * SetTouchValue, and statics such as tFukidashiId and newsId_ keep their values when the form is
 * reopened.
 */
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.surface;
using surface;
using bririlin.unity.util;
using game;
using data;
using main;

namespace form
{
	public partial class DebugForm : MyFormBase
	{
		/// <summary>
		/// Position of the highlighted row on the current page. Update compares it with each row's
		/// position, Draw highlights the matching row, and row touches set it through
		/// SetTouchValue.
		/// </summary>
		private int select_;
		public string text_ = string.Empty;
		public int wait_;
		public int stage_;
		public int lock_;
		public int weeklyFirst_;
		public int area_;
		public int talk_;
		public int event_;
		public int page_;
		/// <summary>
		/// State given to all five preview humans on page 3. DrawHumanFishing also uses it to index
		/// resBody_.seb and to choose the animation name it shows. It starts at 1.
		/// </summary>
		public int charaState = 1;
		/// <summary>
		/// Atlas shown on page 6. Update wraps it modulo the atlas count and DrawAtlasInfo reads
		/// it.
		/// </summary>
		private int atlasIndex_;
		
		
		public static int openChipId_;
		public static int tempGetItemId_;
		public static int tempMakeBandId_;
		public static int tempConcId_;
		public static int eventNo_;
		public static int keepPushing_;
		/// <summary>
		/// Static, like the ids below, so the chosen id stays the same across separate openings of
		/// this form. It is clamped to the bounds of newsTypes_ only while its row is selected.
		/// </summary>
		public static int newsId_  ;
		/// <summary>
		/// Position in AppData.talkData_, shared by both talk rows, so stepping by 1 and stepping
		/// by 20 move the same cursor.
		/// </summary>
		public static int talkId_  ;
		/// <summary>
		/// talkTag_ of the entry at talkId_. Both talk rows show this value, and it is what Enter
		/// hands to DebugMakeTalkForm2, not the position itself.
		/// </summary>
		public static int tTalkId  ;
		/// <summary>
		/// Balloon id previewed by DrawFukidashi on page 0. Values at or above
		/// Def.STAGE_DATA_USE_START select facility-use balloons instead of the general ones.
		/// </summary>
		public static int tFukidashiId  ;
		/// <summary>
		/// First of five consecutive character ids previewed on page 3. Update moves it in steps of
		/// five, so the five columns never overlap between steps.
		/// </summary>
		public int charaSelect;
		/// <summary>
		/// tempH through tempH_5 preview the characters charaSelect+0 to +4. DrawHumanFishing
		/// creates them when they are still null, and Update replaces them when the id or state
		/// changes.
		/// </summary>
		private Human tempH;
		private Human tempH_2;
		private Human tempH_3;
		private Human tempH_4;
		private Human tempH_5;
		private int tFrame;
		
		
		internal DebugForm() : base(9)
		{
		}
		
		static DebugForm()
		{
		}
		
		/// <summary>
		/// Rows for page 0. Each inner array is {label, value}, and the row order must match the
		/// order of branches in Update's page 0 chain, because a row's position is the select_
		/// value that reaches its branch. Values are read again on every call, so each frame shows
		/// the current state.
		/// </summary>
		internal string[][] GetTextPage1()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
				new string[] {"所持金" , (string.Empty + apdat_.secureMoney_.Get() )},
				new string[] {"所持メダル" , (string.Empty + GameForm.GetWanpakuMedal() )},
				new string[] {"所持掘ﾎﾟｲﾝﾄ" , (string.Empty + GameForm.GetDigPower() )},
				new string[] {"年" , (string.Empty + AppData.GetInstance().GetYear() )},
				new string[] {"月" , (string.Empty + AppData.GetInstance().GetMonth() )},
				new string[] {"ﾌﾗｸﾞ全追加" , (string.Empty )},
				new string[] {"コンクール開始" , (string.Empty + "ｴﾝﾄﾘｰID : " + AppData.GetInstance().save_.ints[ 12 ] )},
				new string[] {"コンクール選択" , (string.Empty )},
				new string[] {"チャレンジ開く" , (string.Empty )},
				new string[] {"客全員パラメータ999" , (string.Empty )},
				new string[] {"合成ウインドウ開く" , (string.Empty )},
				new string[] {"14時にする" , (string.Empty )},
				new string[] {"ふきだし確認" , (string.Empty + tFukidashiId )},
				new string[] {"年末コンテスト開催" , (string.Empty )},
				new string[] {"新聞作成" , (string.Empty + newsId_)},
				new string[] {"会話作成 Id+1" , (string.Empty + tTalkId)},
				new string[] {"会話作成 Id+20" , (string.Empty + tTalkId)},
			};
		}
		
		/// <summary>
		/// Rows for page 1. The toggle state is shown inside the label string, and the X label text
		/// is built from 60, the same upper clamp Update applies.
		/// </summary>
		internal string[][] GetTextPage2()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
				new string[] {"施設用ﾜｰﾙﾄﾞ変更 : " + GameForm.changeDebugChipMap_ , (string.Empty )},
				new string[] {"合成アイテム全部+1" , (string.Empty) },
				new string[] {"Yｴﾘｱ制限(0でMAX)" , (string.Empty + GameForm.RESTRICT_AREA_Y) },
				new string[] {"Xｴﾘｱ制限(" + 60 +"でMAX)" , (string.Empty + GameForm.RESTRICT_AREA_X) },
				new string[] {"施設利用吹き出し作成テスト" , (string.Empty) },
				new string[] {"全魚削除" , (string.Empty) },
				new string[] {"全客LV50" , (string.Empty) },
				
			};
		}
		
		/// <summary>
		/// Rows for page 2. All entries except the first are Enter-triggered actions with empty
		/// value columns.
		/// </summary>
		internal string[][] GetTextPage3()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
				new string[] {"引き継ぎﾃﾞｰﾀ作成" , (string.Empty) },
				new string[] {"全施設１個＋所持" , (string.Empty) },
				new string[] {"施設ランダム所持" , (string.Empty) },
				new string[] {"全ﾌﾞﾛｯｸたくさん所持" , (string.Empty) },
				new string[] {"全ﾌﾞﾛｯｸたくさん所持2" , (string.Empty) },
				new string[] {"ｱｲﾃﾑ全部所持+1" , (string.Empty) },
			};
		}
		
		/// <summary>
		/// Rows for page 3. The values show charaSelect and charaState, which DrawHumanFishing
		/// turns into the preview grid.
		/// </summary>
		internal string[][] GetTextPage4()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
				new string[] {"キャラID" , (string.Empty + this.charaSelect) },
				new string[] {"キャラstate" , (string.Empty + charaState) },
			};
		}
		
		/// <summary>
		/// Pages 4 to 6 list only the page-turn row. Draw adds their content separately:
		/// DrawAllAnimal for page 4, nothing for page 5, DrawAtlasInfo for page 6.
		/// </summary>
		internal string[][] GetTextPage5()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
			};
		}
		
		internal string[][] GetTextPage6()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
			};
		}
		
		internal string[][] GetTextPage7()
		{
			return new string[][]
			{
				new string[] {"左右でﾍﾟｰｼﾞ切替" , (page_ + "ﾍﾟｰｼﾞ") },
			};
		}
		/// <summary>
		/// Prepares the form. page_ returns to 0 but select_ keeps its previous value.
		/// CulcUseChipFukidashi fills AppData.useChipFukidashi_, which DrawFukidashi indexes for
		/// facility balloon ids, so it must run before page 0 previews one.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[1], null, null);
			this.page_ = 0;
			AppData.CulcUseChipFukidashi();
			return true;
		}
		
		public override bool Update()
		{
			base.Update();
			// Cached into GameForm.height_ every frame because Draw places the soft-key bar from
			// that field.
			GameForm.height_ = view_.GetGameHeight();
			
			// Page 0 uses its own if, not part of the else-if chain below. When Right on row 0
			// sets page_ to 1, the page-1 block also runs this frame, but base_index has already
			// moved past 0, so none of its rows match and the press is not handled twice.
			int base_index = 0;
			if(page_ == 0)
			{
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)) page_++;
				}else if(select_ == base_index++) {//所持金
					// Steps of 10000 while the key repeats. Unlike medals and dig points, no clamp
					// is applied here.
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) apdat_.secureMoney_ = apdat_.secureMoney_ - 10000;
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) apdat_.secureMoney_ = apdat_.secureMoney_ + 10000;
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) {}
				}else if(select_ == base_index++) {//メダル
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) GameForm.AddMedal(-10);
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) GameForm.AddMedal(10);
					// AddMedal's result is clamped afterwards straight on the field, to 0..999.
					if( GameForm.wanpakuMedal_ < 0 ) GameForm.wanpakuMedal_ = 0;
					if( GameForm.wanpakuMedal_ > 999 ) GameForm.wanpakuMedal_ = 999;
				}else if(select_ == base_index++) {//掘ﾎﾟｲﾝﾄ
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) GameForm.AddDigPoint(-10);
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) GameForm.AddDigPoint(10);
					// Same pattern for dig points, clamped to 0..9999.
					if( GameForm.digPoint_ < 0 ) GameForm.digPoint_ = 0;
					if( GameForm.digPoint_ > 9999 ) GameForm.digPoint_ = 9999;
				}else if(select_ == base_index++) {//年
					// Edits save_.ints[0] directly with pulses and no bounds, while the row value
					// is read back through GetYear().
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)) (AppData.GetInstance().save_.ints[0])++;
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT)) (AppData.GetInstance().save_.ints[0])--;
				}else if(select_ == base_index++) {//月
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)) {
						(AppData.GetInstance().save_.ints[1])++;
						// SeasonChange follows every month step in either direction, so it runs
						// once for each press. The slot itself is not wrapped or clamped here.
						GameForm.SeasonChange();
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT)) {
						(AppData.GetInstance().save_.ints[1])--;
						GameForm.SeasonChange();
					}
				}else if(select_ == base_index++) {//ﾌﾗｸﾞ
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) GameForm.AllFlagOpen();
				}else if(select_ == base_index++) {//ｲﾍﾞﾝﾄコンクール
					// Returning the Push result ends this frame's Update, so up/down and the soft
					// labels are not handled on the frame the form opens.
					if(AppData.GetInstance().save_.ints[12] >= 0 && canvas_.CheckKeyPulse(Def.KEY_ENTER)) return Push(SubForm.MakeConcourForm());
				}else if(select_ == base_index++) {//ｲﾍﾞﾝﾄコンクール選択
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) return Push(SubForm.MakeConcourSelectForm());
				}else if(select_ == base_index++) {//チャレンジ開く
					// Unlike the neighbouring rows, this Push result is not returned, so the rest
					// of Update still runs this frame.
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) this.Push(new SubForm(51));
				}else if(select_ == base_index++) {//客全員パラメータ999
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) {
						// Raises the four stats on every live human and then on every base-data
						// entry, so both current and base values become 999.
						for( int i = 0 ; i < GameForm.allHumans_.Size(); ++i){
							GameForm.allHumans_.ElementAt(i).staSense_ = 999;
							GameForm.allHumans_.ElementAt(i).staIQ_ = 999;
							GameForm.allHumans_.ElementAt(i).staCharm_ = 999;
							GameForm.allHumans_.ElementAt(i).staSport_ = 999;
						}
						for( int i = 0 ; i < GameForm.allHumansBaseData_.Size() ; ++i){
							GameForm.GetHumanBaseData(i).staSense_ = 999;
							GameForm.GetHumanBaseData(i).staIQ_ = 999;
							GameForm.GetHumanBaseData(i).staCharm_ = 999;
							GameForm.GetHumanBaseData(i).staSport_ = 999;
						}
					}
				}else if(select_ == base_index++) {//合成ｱｲﾃﾑ開く
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) {
						// The form manager is popped before the composition form is pushed from
						// this instance, and the Push result is returned so nothing else in Update
						// runs this frame.
						formMan_.Pop();
						return this.Push(SubForm.MakeItemCompositionForm());
					}
				}else if(select_ == base_index++) {//14時にする
					// Enter writes the literal 28700 into save_.ints[3].
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) apdat_.save_.ints[3] = 28700;
				}else if(select_ == base_index++) {//ふきだし確認
					// Steps by one on repeat, then clamps to [0, GetAllFukidashiAmount()-1]; with
					// 50 balloons, Right at 49 gives 50, which is clamped back to 49.
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) tFukidashiId++;
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) tFukidashiId--;
					int tmax = AppData.GetAllFukidashiAmount() ;
					if( tFukidashiId < 0 ) tFukidashiId = 0;
					if( tFukidashiId >= tmax  ) tFukidashiId = tmax - 1;
				}else if(select_ == base_index++) {//年末コンテスト
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) Push(SubForm.MakeRankingSaitenForm());
				}
				else if(select_ == base_index++)
				{//新聞
					// Uses pulses, so one id per press, then clamps to the length of newsTypes_.
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)) newsId_++;
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT)) newsId_--;
					int tmax = apdat_.newsTypes_.Length ;
					if( newsId_ < 0 ) newsId_ = 0;
					if( newsId_ >= tmax  ) newsId_ = tmax - 1;
					
					// Passes the clamped index, not a tag, to MakeNews.
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) apdat_.MakeNews( newsId_ );
				}
				else if(select_ == base_index++)
				{
					// Moves talkId_ by one and clamps it to the size of talkData_; the tag is then
					// looked up on every frame the row is selected, even with no key pressed.
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) talkId_++;
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) talkId_--;
					int tmax = AppData.talkData_.Size() ;
					if( talkId_ < 0 ) talkId_ = 0;
					if( talkId_ >= tmax  ) talkId_ = tmax - 1;
					tTalkId = AppData.talkData_.ElementAt( talkId_ ).talkTag_;
					
					// Enter opens the form chosen by DebugMakeTalkForm2 from the tag's range.
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) this.DebugMakeTalkForm2( tTalkId );
				}
				else if(select_ == base_index++)
				{
					// Coarse stepping over the same cursor: with 100 entries, 90 + 20 = 110 clamps
					// to 99, and 10 - 20 = -10 clamps to 0.
					if( canvas_.CheckKeyRepeat(Def.KEY_RIGHT)) talkId_ += 20;
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT)) talkId_ -= 20;
					int tmax = AppData.talkData_.Size() ;
					if( talkId_ < 0 ) talkId_ = 0;
					if( talkId_ >= tmax  ) talkId_ = tmax - 1;
					tTalkId = AppData.talkData_.ElementAt( talkId_ ).talkTag_;
					
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) this.DebugMakeTalkForm2( tTalkId );
				}
			}
			
			if(page_ == 1)
			{
				// Middle pages turn both ways from row 0. The first and last pages handle only one
				// direction here.
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)) {
						page_++;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) ) {
						page_--;
					}
				}else if(select_ == base_index++) {//施設用ﾜｰﾙﾄﾞ変更
					// Either horizontal key flips the flag, so Left and Right behave the same.
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) || canvas_.CheckKeyPulse(Def.KEY_RIGHT) ) {
						if( GameForm.changeDebugChipMap_ == false ) GameForm.changeDebugChipMap_ = true;
						else GameForm.changeDebugChipMap_ = false;
					}
				}else if(select_ == base_index++) {//合成アイテム全部+1
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						// Adds one to each of the first COMPITEM_ALL counts in haveCompItemAll_.
						for(int i = 0 ; i < Assets.Scripts.data.CompItem.COMPITEM_ALL; i ++) ++GameForm.haveCompItemAll_[i];
					}
				}
				else if(select_ == base_index++)
				{
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT))
					{
						// Each change clamps to 0..40, then calls ResetOffscreenAll followed by
						// MakeDijkstraMap, so both rebuild calls follow every change.
						--GameForm.RESTRICT_AREA_Y;
						if(GameForm.RESTRICT_AREA_Y < 0) GameForm.RESTRICT_AREA_Y = 0;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT))
					{
						++GameForm.RESTRICT_AREA_Y;
						if(GameForm.RESTRICT_AREA_Y > 40) GameForm.RESTRICT_AREA_Y = 40;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						// Enter sets 0, which the row label names as the maximum, and rebuilds in
						// the same order.
						GameForm.RESTRICT_AREA_Y = 0;//MAX;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
				}
				else if(select_ == base_index++)//Xﾘｽﾃﾘｸｼｮﾝ
				{
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT))
					{
						// Same pattern for X with clamp 0..60. Here Enter sets 60, the value the
						// label names as the maximum.
						--GameForm.RESTRICT_AREA_X;
						if(GameForm.RESTRICT_AREA_X < 0) GameForm.RESTRICT_AREA_X = 0;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT))
					{
						++GameForm.RESTRICT_AREA_X;
						if(GameForm.RESTRICT_AREA_X > 60) GameForm.RESTRICT_AREA_X = 60;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						GameForm.RESTRICT_AREA_X = 60;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
				}
				else if(select_ == base_index++) {
					// Repeats the Init call so useChipFukidashi_ is rebuilt and facility balloon
					// previews on page 0 read the new list.
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
						AppData.CulcUseChipFukidashi();
				}else if(select_ == base_index++) {
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						// Walks backward so that RemoveElementAt(i) only shifts entries that were
						// already visited. A forward walk would step over the entry after each
						// removal.
						for(int i = GameForm.allAnimal_.Size() - 1 ; i >= 0 ; --i)
						{
							Animal tAnimal = GameForm.allAnimal_.ElementAt(i);
							if(tAnimal.IsFish())
							{
								GameForm.allAnimal_.RemoveElementAt(i);
							}
						}
					}
				}else if(select_ == base_index++) {//全客LV50
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) {
						// Sets lv_ on base data only; live humans in allHumans_ are not touched.
						for( int i = 0 ; i < GameForm.allHumansBaseData_.Size() ; ++i){
							GameForm.allHumansBaseData_.ElementAt(i).lv_ = 50;
						}
					}
				}
				
			}else if(page_ == 2)
			{
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)){
						page_++;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) ) {
						page_--;
					}
				}else if(select_ == base_index++) {//引き継ぎﾃﾞｰﾀ作成
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)) AppData.GetInstance().MakeInheritData();
				}else if(select_ == base_index++) {//施設1＋
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						// Chip kinds whose chipData_ rare_ is negative are skipped; every other
						// kind gains one.
						for(int i = 0 ; i < data.Chip.KIND_CHIP_ALL ; ++ i){
							if(AppData.chipData_[i].rare_ < 0)continue;
							GameForm.AddHaveChip(i, 1);
						}
					}
				}else if(select_ == base_index++) {//施設ランダム
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER))
					{
						// Adds AppData.Random(5)+1 chips, each kind drawn independently, so the
						// same kind can be added more than once.
						int tNum = AppData.Random(5) +1;
						for(int i = 0 ; i < tNum; ++ i){
							int t = AppData.Random(data.Chip.KIND_CHIP_ALL, true);
							GameForm.AddHaveChip(t, 1);
						}
					}
				}else if(select_ == base_index++) {//ブロック全種所持
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)){
						for(int i = 0 ; i < data.Block.KIND_ALL ; ++ i){
							// Overwrites every block count with 99 rather than adding to it.
							GameForm.haveBlockAll_[i] = 99;
						}
					}
				}else if(select_ == base_index++) {//ブロック全種所持2
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)){
						// Starts at index 16, so kinds 0..15 keep their counts.
						for(int i = 16 ; i < data.Block.KIND_ALL ; ++ i){
							GameForm.haveBlockAll_[i] = 99;
						}
					}
				}else if(select_ == base_index++) {//アイテム1個
					if( canvas_.CheckKeyPulse(Def.KEY_ENTER)){
						// Adds one of each item kind, from 0 to ITEM_ALL-1.
						for(int i = 0 ; i < data.Item.ITEM_ALL ; ++ i){
							GameForm.AddHaveItem(i, 1);
						}
					}
				}
			}else if(page_ == 3)
			{
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)){
						page_++;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) ) {
						page_--;
					}
				}
				else if(select_ == base_index++)//キャラID
				{
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)  ) {
						// Right is allowed only while charaSelect+5 < 97. Starting from 0 the
						// steps reach 95, which previews ids 95..99, and the next step is blocked
						// because 100 is not below 97.
						if(this.charaSelect + 5 < 97 ) {
							this.charaSelect += 5;
							// All five previews are rebuilt with the new ids and the current
							// charaState. The DIR_DOWN set here is replaced by DrawHumanFishing
							// before each draw.
							this.tempH = new Human();
							this.tempH.exist_ = true;
							Character chara = AppData.GetInstance().GetCharaData(this.charaSelect);
							this.tempH.SetCharacter(chara);
							this.tempH.state_ = this.charaState;
							this.tempH.direction_ = Def.DIR_DOWN;
							this.tempH_2 = new Human();
							this.tempH_2.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 1);
							this.tempH_2.SetCharacter(chara);
							this.tempH_2.state_ = this.charaState;
							this.tempH_2.direction_ = Def.DIR_DOWN;
							this.tempH_3 = new Human();
							this.tempH_3.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 2);
							this.tempH_3.SetCharacter(chara);
							this.tempH_3.state_ = this.charaState;
							this.tempH_3.direction_ = Def.DIR_DOWN;
							this.tempH_4 = new Human();
							this.tempH_4.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 3);
							this.tempH_4.SetCharacter(chara);
							this.tempH_4.state_ = this.charaState;
							this.tempH_4.direction_ = Def.DIR_DOWN;
							this.tempH_5 = new Human();
							this.tempH_5.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 4);
							this.tempH_5.SetCharacter(chara);
							this.tempH_5.state_ = this.charaState;
							this.tempH_5.direction_ = Def.DIR_DOWN;
						}
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT)  ) {
						// Left is allowed only when the result stays at 0 or above, so it retraces
						// the same multiples of five.
						if(this.charaSelect - 5 >= 0 ) {
							this.charaSelect -= 5;
							this.tempH = new Human();
							this.tempH.exist_ = true;
							Character chara = AppData.GetInstance().GetCharaData(this.charaSelect);
							this.tempH.SetCharacter(chara);
							this.tempH.state_ = this.charaState;
							this.tempH.direction_ = Def.DIR_DOWN;
							this.tempH_2 = new Human();
							this.tempH_2.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 1);
							this.tempH_2.SetCharacter(chara);
							this.tempH_2.state_ = this.charaState;
							this.tempH_2.direction_ = Def.DIR_DOWN;
							this.tempH_3 = new Human();
							this.tempH_3.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 2);
							this.tempH_3.SetCharacter(chara);
							this.tempH_3.state_ = this.charaState;
							this.tempH_3.direction_ = Def.DIR_DOWN;
							this.tempH_4 = new Human();
							this.tempH_4.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 3);
							this.tempH_4.SetCharacter(chara);
							this.tempH_4.state_ = this.charaState;
							this.tempH_4.direction_ = Def.DIR_DOWN;
							this.tempH_5 = new Human();
							this.tempH_5.exist_ = true;
							chara = AppData.GetInstance().GetCharaData(this.charaSelect + 4);
							this.tempH_5.SetCharacter(chara);
							this.tempH_5.state_ = this.charaState;
							this.tempH_5.direction_ = Def.DIR_DOWN;	
						}
					}
				}
				else if(select_ == base_index++)//キャラstate
				{
					// Left stops the state at 0; DrawHumanFishing indexes resBody_.seb with it, so
					// it has to stay within that table.
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)  ) {
						// Right has no upper bound here, so the state can grow past the listed
						// states.
						this.charaState ++;
						this.tempH = new Human();
						this.tempH.exist_ = true;
						Character chara = AppData.GetInstance().GetCharaData(this.charaSelect);
						this.tempH.SetCharacter(chara);
						this.tempH.state_ = this.charaState;
						this.tempH.direction_ = Def.DIR_DOWN;
						this.tempH_2 = new Human();
						this.tempH_2.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 1);
						this.tempH_2.SetCharacter(chara);
						this.tempH_2.state_ = this.charaState;
						this.tempH_2.direction_ = Def.DIR_DOWN;
						this.tempH_3 = new Human();
						this.tempH_3.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 2);
						this.tempH_3.SetCharacter(chara);
						this.tempH_3.state_ = this.charaState;
						this.tempH_3.direction_ = Def.DIR_DOWN;
						this.tempH_4 = new Human();
						this.tempH_4.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 3);
						this.tempH_4.SetCharacter(chara);
						this.tempH_4.state_ = this.charaState;
						this.tempH_4.direction_ = Def.DIR_DOWN;
						this.tempH_5 = new Human();
						this.tempH_5.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 4);
						this.tempH_5.SetCharacter(chara);
						this.tempH_5.state_ = this.charaState;
						this.tempH_5.direction_ = Def.DIR_DOWN;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT)  ) {
						// The five previews are rebuilt even when the state was already 0 and did
						// not change.
						if(this.charaState > 0) this.charaState --;
						this.tempH = new Human();
						this.tempH.exist_ = true;
						Character chara = AppData.GetInstance().GetCharaData(this.charaSelect);
						this.tempH.SetCharacter(chara);
						this.tempH.state_ = this.charaState;
						this.tempH.direction_ = Def.DIR_DOWN;
						this.tempH_2 = new Human();
						this.tempH_2.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 1);
						this.tempH_2.SetCharacter(chara);
						this.tempH_2.state_ = this.charaState;
						this.tempH_2.direction_ = Def.DIR_DOWN;
						this.tempH_3 = new Human();
						this.tempH_3.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 2);
						this.tempH_3.SetCharacter(chara);
						this.tempH_3.state_ = this.charaState;
						this.tempH_3.direction_ = Def.DIR_DOWN;
						this.tempH_4 = new Human();
						this.tempH_4.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 3);
						this.tempH_4.SetCharacter(chara);
						this.tempH_4.state_ = this.charaState;
						this.tempH_4.direction_ = Def.DIR_DOWN;
						this.tempH_5 = new Human();
						this.tempH_5.exist_ = true;
						chara = AppData.GetInstance().GetCharaData(this.charaSelect + 4);
						this.tempH_5.SetCharacter(chara);
						this.tempH_5.state_ = this.charaState;
						this.tempH_5.direction_ = Def.DIR_DOWN;				
					}
				}
			}else if(page_ == 4)
			{
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)){
						page_++;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) ) {
						page_--;
					}
				}
			}else if(page_ == 5)
			{
				if(select_ == base_index++) {//ページ切替
					if( canvas_.CheckKeyPulse(Def.KEY_RIGHT)){
						page_++;
					}
					if( canvas_.CheckKeyPulse(Def.KEY_LEFT) ) {
						page_--;
					}
				}
			}else if(page_ == 6)
			{
				if(select_ == base_index++) {//ページ切替
					// The last page turns back only. Soft PG_DN is capped at 6 as well.
					if( canvas_.CheckKeyRepeat(Def.KEY_LEFT) ) {
						page_--;
					}
				}
				
				// The atlas keys are handled outside the row chain, so they act whatever row is
				// selected. With row 0 selected, one Left repeat both lowers page_ and steps the
				// atlas back.
				ImageAtlasManager man = ImageAtlasManager.GetInstance();
				if(man.GetAtlasCount() > 0)
				{
					if(canvas_.CheckKeyRepeat(Def.KEY_LEFT)){
						// Adding the count before the modulo keeps the result non-negative: with 3
						// atlases, Left from 0 gives (0-1+3)%3 = 2, and Right from 2 gives
						// (2+1+3)%3 = 0.
						atlasIndex_ = (atlasIndex_-1+man.GetAtlasCount()) % man.GetAtlasCount();
					}
					if(canvas_.CheckKeyRepeat(Def.KEY_RIGHT)){
						atlasIndex_ = (atlasIndex_+1+man.GetAtlasCount()) % man.GetAtlasCount();
					}
				}
			}
			
			// Applied after the page handling, so a row change takes effect on the next frame's
			// branch selection.
			if( canvas_.CheckKeyRepeat(Def.KEY_UP) ) {
				select_--;
			}
			if( canvas_.CheckKeyRepeat(Def.KEY_DOWN) ) {
				select_++;
			}
			
			// Exit returns the Pop result immediately, skipping the page soft labels.
			if( apdat_.IsPushSoftLabel( AppData.SOFT_LABEL_EXIT ))
			{
				return formMan_.Pop();
			}
			if(apdat_.IsPushSoftLabel( AppData.SOFT_LABEL_PG_DN ))
			{
				// Page turns from the soft labels stay within 0..6, the pages Draw maps to row
				// tables.
				if(page_ < 6) page_++;
			}
			if(apdat_.IsPushSoftLabel( AppData.SOFT_LABEL_PG_UP ))
			{
				if(page_ > 0) page_--;
			}
			return true;
		}
		
		
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			
			// Maps page_ 0..6 to GetTextPage1..7; Update's soft-label bounds keep page_ within
			// those cases.
			string[][] TEXT_DATA = null;
			switch(page_)
			{
			case 0:
				TEXT_DATA = this.GetTextPage1();
				break;
			case 1:
				TEXT_DATA = this.GetTextPage2();
				break;
			case 2:
				TEXT_DATA = this.GetTextPage3();
				break;
			case 3:
				TEXT_DATA = this.GetTextPage4();
				break;
			case 4:
				TEXT_DATA = this.GetTextPage5();
				break;
			case 5:
				TEXT_DATA = this.GetTextPage6();
				break;
			case 6:
				TEXT_DATA = this.GetTextPage7();
				break;
			default:
				break;
			}
			
			// Row pitch. Text sits at y = 10 + i*14 and the selection marker at y = 15 + i*14.
			int height = 14;
			
			g.SetColor(Graphics.GetColorOfRGB(60, 60, 255));
			// The background is filled before the top-form check, so while another form is on top
			// this form paints only its backdrop.
			g.FillRect( 0, 0, view_.GetGameWidth() , view_.GetGameHeight());
			
			if(formMan_.GetTopForm() != this)
			{
				return;
			}
			int i = 0;
			for ( ; i < TEXT_DATA.Length ; ++i)
			{
				int loopIdx = i;
				if( loopIdx >= TEXT_DATA.Length) break;
				
				// The selected row gets the marker from resCom_ and orange text; other rows are
				// white.
				if(select_ == loopIdx){
					apdat_.resCom_.DrawSeb(g, 10, 15 + i*height, 8);
					g.SetColor(Graphics.GetColorOfRGB(255, 101, 12));	
				}else{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				}
				// Label at x 20, value at x 120.
				g.DrawString(TEXT_DATA[ loopIdx ][0] , 20, 10 + i*height);
				g.DrawString(TEXT_DATA[ loopIdx ][1] , 120, 10 + i*height);
				
				// Each row registers a touch area whose value is TOUCH_SELECT combined with the
				// row position. SetTouchValue masks the type and stores the value into select_, so
				// a touch selects that row.
				surface.GameView.AddTouch(g, Def.TOUCH_SELECT, 0, 10 + i*height, 120, 18, GameView.TOUCH_SELECT | loopIdx, TouchOption.Create().Margin(0, 0, 0, 4) );
			}
			
			// Six soft keys drawn in 40-pixel boxes along the bottom. Their order matches the
			// AddTouch calls at the end of Draw.
			String[] SOFT_NAME = {" ↓ ", " ← ", "決定", " → ", " ↑ ", "戻る"};
			
			int softkey_space = 40;
			for(int bi = 0 ; bi < SOFT_NAME.Length ; ++bi)
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 255, 60));
				g.DrawRectPoint(bi*softkey_space, GameForm.height_ - 30,  (bi+1)*softkey_space, 350);
				g.DrawString(SOFT_NAME[bi], bi*softkey_space + 20,  GameForm.height_ - 30 + 10, 2);
			}
			// Page-specific extras are drawn after the list and the soft keys, so they appear on
			// top of both.
			switch(page_)
			{
			case 0:
				DrawFukidashi( g, 200, 200);
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				DrawHumanFishing(g);
				break;
			case 4:
				this.DrawAllAnimal(g);
				break;
			case 5:
				break;
			case 6:
				DrawAtlasInfo(g);
				break;
			default:
				break;
			}
			
			// Box order: down, left, select, right, up, soft2.
			surface.GameView.AddTouch(g, Def.TOUCH_SOFTKEY, softkey_space * 0  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_DOWN);
			surface.GameView.AddTouch(g, Def.TOUCH_SOFTKEY, softkey_space * 1  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_LEFT);
			surface.GameView.AddTouch(g, Def.TOUCH_SELECT, softkey_space * 2  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_SELECT);//中央
			surface.GameView.AddTouch(g, Def.TOUCH_SOFTKEY, softkey_space * 3  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_RIGHT);
			surface.GameView.AddTouch(g, Def.TOUCH_SOFTKEY, softkey_space * 4  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_UP);
			surface.GameView.AddTouch(g, Def.TOUCH_SELECT, softkey_space * 5  , GameForm.height_ - 30, softkey_space, 30, GameView.KEYID_SOFT2);
		}
		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		
		/// <summary>
		/// Draws the page 3 preview: five characters in columns, each shown facing up, right, down
		/// and left, plus the name of the current state's animation.
		/// </summary>
		public void DrawHumanFishing(Graphics g)
		{
			Character tmpC;
			// Covers the case where Update has not built the previews yet, for example on first
			// reaching page 3. Direction is left unset because it is assigned before every draw
			// below.
			if(tempH == null){
				this.tempH = new Human();
				this.tempH.exist_ = true;
				tmpC = AppData.GetInstance().GetCharaData( this.charaSelect ) ;
				this.tempH.SetCharacter(tmpC);
				this.tempH.state_ = this.charaState;
			}
			
			if(tempH_2 == null){
				tempH_2 = new Human();
				tempH_2.exist_ = true;
				tmpC = AppData.GetInstance().GetCharaData( this.charaSelect + 1 ) ;
				tempH_2.SetCharacter(tmpC);
				tempH_2.state_ = this.charaState;
			}
			
			if(tempH_3 == null){
				tempH_3 = new Human();
				tempH_3.exist_ = true;
				tmpC = AppData.GetInstance().GetCharaData( this.charaSelect + 2 ) ;
				tempH_3.SetCharacter(tmpC);
				tempH_3.state_ = this.charaState;
			}
			
			if(tempH_4 == null){
				tempH_4 = new Human();
				tempH_4.exist_ = true;
				tmpC = AppData.GetInstance().GetCharaData( this.charaSelect + 3) ;
				tempH_4.SetCharacter(tmpC);
				tempH_4.state_ = this.charaState;
			}
			
			if(tempH_5 == null){
				tempH_5 = new Human();
				tempH_5.exist_ = true;
				tmpC = AppData.GetInstance().GetCharaData( this.charaSelect + 4 ) ;
				tempH_5.SetCharacter(tmpC);
				tempH_5.state_ = this.charaState;
			}
			
			// Every Draw call advances all five animations by one frame together.
			tempH.frame_ = (tempH.frame_ + 1 ) % int.MaxValue;
			tempH_2.frame_ = (tempH_2.frame_ + 1 ) % int.MaxValue;
			tempH_3.frame_ = (tempH_3.frame_ + 1 ) % int.MaxValue;
			tempH_4.frame_ = (tempH_4.frame_ + 1 ) % int.MaxValue;
			tempH_5.frame_ = (tempH_5.frame_ + 1 ) % int.MaxValue;
			
			int LIST2_HEIGHT = 30 ;
			
			string tState = string.Empty;
			// Defaults to the name of resBody_.seb at charaState; the switch then replaces it for
			// listed states. States not listed keep the seb name.
			tState = apdat_.resBody_.seb[this.charaState].GetName();
			switch( this.charaState )
			{
			case Def.HUMAN_S_MOVE_UP:
				tState = "move_top00.seb";
				break;
			case Def.HUMAN_S_MOVE_RIGHT:
				tState = "move_right00.seb";
				break;
			case Def.HUMAN_S_MOVE_DOWN:
				tState = "move_bottom00.seb";
				break;
			case Def.HUMAN_S_MOVE_LEFT:
				tState = "move_left00.seb";
				break;
			case Def.HUMAN_S_DIG_UP:
				tState = "dig_top00.seb";
				break;
			case Def.HUMAN_S_DIG_RIGHT:
				tState = "dig_right00.seb";
				break;
			case Def.HUMAN_S_DIG_DOWN:
				tState = "dig_bottom00.seb";
				break;
			case Def.HUMAN_S_DIG_LEFT:
				tState = "dig_left00.seb";
				break;
			case Def.HUMAN_S_DIG_UP_DRILL:
				tState = "drill_top00.seb";
				break;
			case Def.HUMAN_S_DIG_RIGHT_DRILL:
				tState = "drill_right00.seb";
				break;
			case Def.HUMAN_S_DIG_DOWN_DRILL:
				tState = "drill_bottom00.seb";
				break;
			case Def.HUMAN_S_DIG_LEFT_DRILL:
				tState = "drill_left00.seb";
				break;
			case Def.HUMAN_S_INTERACT:
				tState = "interact_right00.seb";
				break;
			case Def.HUMAN_S_SIT_UP:
				tState = "sit_top00.seb";
				break;
			case Def.HUMAN_S_SIT_RIGHT:
				tState = "sit_right00.seb";
				break;
			case Def.HUMAN_S_SIT_DOWN:
				tState = "sit_bottom00.seb";
				break;
			case Def.HUMAN_S_SIT_LEFT:
				tState = "sit_left00.seb";
				break;
			case Def.HUMAN_S_FISHING_UP:
				tState = "fishing_top00.seb";
				break;
			case Def.HUMAN_S_FISHING_RIGHT:
				tState = "fishing_right00.seb";
				break;
			case Def.HUMAN_S_FISHING_DOWN:
				tState = "fishing_bottom00.seb";
				break;
			case Def.HUMAN_S_FISHING_LEFT:
				tState = "fishing_left00.seb";
				break;
			case Def.HUMAN_S_KICK_UP:
				tState = "kick_top.seb";
				break;
			case Def.HUMAN_S_KICK_RIGHT:
				tState = "kick_right.seb";
				break;
			case Def.HUMAN_S_KICK_DOWN:
				tState = "kick_bottom.seb";
				break;
			case Def.HUMAN_S_KICK_LEFT:
				tState = "kick_left.seb";
				break;
			case Def.HUMAN_S_WAIT_UP:
				tState = "wait_top00.seb";
				break;
			case Def.HUMAN_S_WAIT_RIGHT:
				tState = "wait_right00.seb";
				break;
			case Def.HUMAN_S_WAIT_DOWN:
				tState = "wait_bottom00.seb";
				break;
			case Def.HUMAN_S_WAIT_LEFT:
				tState = "wait_left00.seb";
				break;
			case Def.HUMAN_S_DIG_SIDEARMS:
				tState = "dig_left00_arm.seb";
				break;
			case Def.HUMAN_S_GET_ITEM:
				tState = "getitem_left00.seb";
				break;
			case Def.HUMAN_S_SURFING_LEFT:
				tState = "suberidai_left.seb";
				break;
			case Def.HUMAN_S_SURFING_DOWN:
				tState = "suberidai_down.seb";
				break;
			case Def.HUMAN_S_RIDEON_LEFT:
				tState = "rideon_left.seb";
				break;
			case Def.HUMAN_S_RIDEON_DOWN:
				tState = "rideon_down.seb";
				break;
			case Def.HUMAN_S_SIT_REST_LEFT:
				tState = "sit_rest_left.seb";
				break;
			case Def.HUMAN_S_SIT_REST_DOWN:
				tState = "sit_rest_down.seb";
				break;
			case Def.HUMAN_S_SIT_ON_GROUND_LEFT:
				tState = "sit_ground_left.seb";
				break;
			case Def.HUMAN_S_SIT_ON_GROUND_DOWN:
				tState = "sit_ground_left.seb";
				break;
			case Def.HUMAN_S_TENNIS_BAT_RIGHT:
				tState = "tennis_right.seb";
				break;
			case Def.HUMAN_S_TENNIS_RACKET_RIGHT:
				tState = "tennis_right.seb";
				break;
			case Def.HUMAN_S_TENNIS_BAT_LEFT:
				tState = "tennis_left.seb";
				break;
			case Def.HUMAN_S_TENNIS_RACKET_LEFT:
				tState = "tennis_left.seb";
				break;
			case Def.HUMAN_S_TREASURE_VALUE_TOP:
				tState = "sit_shadow.seb";
				break;
			case Def.HUMAN_S_TENNIS_NOSWING_LEFT:
				tState = "tennis_noswing_left.seb";
				break;
			case Def.HUMAN_S_TENNIS_NOSWING_RIGHT:
				tState = "tennis_noswing_right.seb";
				break;
			case Def.HUMAN_S_BUY_UP:
				tState = "buy_top.seb";
				break;
			case Def.HUMAN_S_BUY_RIGHT:
				tState = "buy_right.seb";
				break;
			case Def.HUMAN_S_ENTER_UP:
				tState = "enter_top.seb";
				break;
			case Def.HUMAN_S_ENTER_RIGHT:
				tState = "enter_right.seb";
				break;
			case Def.HUMAN_S_TAKE_USE_UP:
				tState = "take_use_top.seb";
				break;
			case Def.HUMAN_S_TAKE_USE_RIGHT:
				tState = "take_use_right.seb";
				break;
			case Def.HUMAN_S_VENDING_UP:
				tState = "vending_top.seb";
				break;
			case Def.HUMAN_S_VENDING_RIGHT:
				tState = "vending_right.seb";
				break;
			case Def.HUMAN_S_TETUBOU_UP:
				tState = "tetubou_top.seb";
				break;
			case Def.HUMAN_S_TETUBOU_RIGHT:
				tState = "tetubou_right.seb";
				break;
			case Def.HUMAN_S_SEE_UP:
				tState = "see_top.seb";
				break;
			case Def.HUMAN_S_SEE_RIGHT:
				tState = "see_right.seb";
				break;
			case Def.HUMAN_S_CLIMB_RIGHT:
				tState = "crimb_right.seb";
				break;
			case Def.HUMAN_S_FISHING_WAIT1_RIGHT:
				tState = "bird_watch_right.seb";
				break;
			case Def.HUMAN_S_FISHING_WAIT0_UP:
				tState = "bird_watch_top.seb";
				break;
			case Def.HUMAN_S_WATER_SPARY_UP:
				tState = "water_top.seb";
				break;
			case Def.HUMAN_S_WATER_SPARY_RIGHT:
				tState = "water_right.seb";
				break;
			case Def.HUMAN_S_RESPAWN_FAILED_DOWN:
				tState = "jabujabu_down.seb";
				break;
			case Def.HUMAN_S_RESPAWN_FAILED_LEFT:
				tState = "jabujabu_left.seb";
				break;
			case Def.HUMAN_S_PHONE_RING_UP:
				tState = "phone_top.seb";
				break;
			case Def.HUMAN_S_PHONE_RING_RIGHT:
				tState = "phone_right.seb";
				break;
			case Def.HUMAN_S_JUMPING:
				tState = "tramporin.seb";
				break;
			case Def.HUMAN_S_SURFING_RIGHT:
				tState = "sunaba_right.seb";
				break;
			case Def.HUMAN_S_SURFING_UP:
				tState = "sunaba_top.seb";
				break;
			case Def.HUMAN_S_RIDEON_UP:
				tState = "domu_top.seb";
				break;
			case Def.HUMAN_S_RIDEON_RIGHT:
				tState = "domu_right.seb";
				break;
			case Def.HUMAN_S_ENTER_UP_SHORT:
				tState = "enter_short_top.seb";
				break;
			case Def.HUMAN_S_ENTER_RIGHT_SHORT:
				tState = "enter_short_right.seb";
				break;
			case Def.HUMAN_S_PIRATE_RIGHT:
				tState = "kaizokusen_right.seb";
				break;
			case Def.HUMAN_S_PIRATE_UP:
				tState = "kaizokusen_top.seb";
				break;
			case Def.HUMAN_S_PIRATE_UP2:
				tState = "kaizokusen_top.seb";
				break;
			case Def.HUMAN_S_GATEBALL_DOWN:
				tState = "gateball_down.seb";
				break;
			case Def.HUMAN_S_GATEBALL_UP:
				tState = "gateball_top.seb";
				break;
			case Def.HUMAN_S_BASEBALL_BAT_DOWN:
				tState = "baseball_bat_down.seb";
				break;
			case Def.HUMAN_S_BASEBALL_CATCHER_LEFT:
				tState = "baseball_catcher_left.seb";
				break;
			case Def.HUMAN_S_BASEBALL_PITCHER_LEFT:
				tState = "baseball_pitcher_left.seb";
				break;
			case Def.HUMAN_S_WATER_FEED_LEFT:
				tState = "water_feed_left.seb";
				break;
			case Def.HUMAN_S_JUMP_LEFT:
				tState = "jump_left.seb";
				break;
			case Def.HUMAN_S_JUMPMISS_LEFT:
				tState = "jumpmiss_left.seb";
				break;
			case Def.HUMAN_S_FISHING_WAIT1_LEFT:
				tState = "fishing_wait_left.seb";
				break;
			case Def.HUMAN_S_HULAHOOP_DOWN:
				tState = "hulahoop_down.seb";
				break;
			case Def.HUMAN_S_VEHICLE_TOP:
				tState = "vehicle_ride_top.seb";
				break;
			case Def.HUMAN_S_VEHICLE_RIGHT:
				tState = "vehicle_ride_right.seb";
				break;
			case Def.HUMAN_S_VEHICLE_DOWN:
				tState = "vehicle_ride_down.seb";
				break;
			case Def.HUMAN_S_VEHICLE_LEFT:
				tState = "vehicle_ride_left.seb";
				break;
			case Def.HUMAN_S_VEHICLE_TOP2:
				tState = "vehicle_bicycle_top.seb";
				break;
			case Def.HUMAN_S_VEHICLE_RIGHT2:
				tState = "vehicle_bicycle_right.seb";
				break;
			case Def.HUMAN_S_VEHICLE_DOWN2:
				tState = "vehicle_bicycle_down.seb";
				break;
			case Def.HUMAN_S_VEHICLE_LEFT2:
				tState = "vehicle_bicycle_left.seb";
				break;
			case Def.HUMAN_S_VEHICLE_TOP3:
				tState = "vehicle_board_top.seb";
				break;
			case Def.HUMAN_S_VEHICLE_RIGHT3:
				tState = "vehicle_board_right.seb";
				break;
			case Def.HUMAN_S_VEHICLE_DOWN3:
				tState = "vehicle_board_down.seb";
				break;
			case Def.HUMAN_S_VEHICLE_LEFT3:
				tState = "vehicle_board_left.seb";
				break;
			case Def.HUMAN_S_CHIP_ON_FLOOR:
				tState = "chip_steel_bar.seb";
				break;
			// The raw values 100 to 103 get their own names alongside the Def constants.
			case 100:
				tState = "havemove_top.seb";
				break;
			case 101:
				tState = "havemove_right.seb";
				break;
			case 102:
				tState = "havemove_bottom.seb";
				break;
			case 103:
				tState = "havemove_left.seb";
				break;
			}
			
			g.SetColor(255,  255,  255);
			g.DrawString(tState , 100, 45);
			
			// Columns are 40 pixels apart, starting at x 20.
			int POS_X1 = 20 ;
			int POS_X2 = 60 ;
			int POS_X3 = 100 ;
			int POS_X4 = 140;
			int POS_X5 = 180;

			// fishDir_ and direction_ are set together before each of the four draws, at y 120,
			// 150, 180 and 210. Each human is left facing left after the call.
			this.tempH.fishDir_ = Def.DIR_UP;
			this.tempH.direction_ = Def.DIR_UP;
			this.tempH.Draw(g, POS_X1,  120 + LIST2_HEIGHT*0, 0, false);
			this.tempH.fishDir_ = Def.DIR_RIGHT;
			this.tempH.direction_ = Def.DIR_RIGHT;
			this.tempH.Draw(g, POS_X1,  120 + LIST2_HEIGHT*1, 0, false);
			this.tempH.fishDir_ = Def.DIR_DOWN;
			this.tempH.direction_ = Def.DIR_DOWN;
			this.tempH.Draw(g, POS_X1,  120 + LIST2_HEIGHT*2, 0, false);
			this.tempH.fishDir_ = Def.DIR_LEFT;
			this.tempH.direction_ = Def.DIR_LEFT;
			this.tempH.Draw(g, POS_X1,  120 + LIST2_HEIGHT*3, 0, false);
			g.SetColor(255,  255,  255);
			// Names alternate between y 220 and 240 from column to column, so neighbouring labels
			// 40 pixels apart are staggered.
			g.DrawString(this.tempH.name_, POS_X1 + 20 , 220, 2 );
			
			this.tempH_2.fishDir_ = Def.DIR_UP;
			this.tempH_2.direction_ = Def.DIR_UP;
			this.tempH_2.Draw(g, POS_X2,  120 + LIST2_HEIGHT*0, 0, false);
			this.tempH_2.fishDir_ = Def.DIR_RIGHT;
			this.tempH_2.direction_ = Def.DIR_RIGHT;
			this.tempH_2.Draw(g, POS_X2,  120 + LIST2_HEIGHT*1, 0, false);
			this.tempH_2.fishDir_ = Def.DIR_DOWN;
			this.tempH_2.direction_ = Def.DIR_DOWN;
			this.tempH_2.Draw(g, POS_X2,  120 + LIST2_HEIGHT*2, 0, false);
			this.tempH_2.fishDir_ = Def.DIR_LEFT;
			this.tempH_2.direction_ = Def.DIR_LEFT;
			this.tempH_2.Draw(g, POS_X2,  120 + LIST2_HEIGHT*3, 0, false);
			g.SetColor(255,  255,  255);
			g.DrawString(this.tempH_2.name_, POS_X2 + 20, 240, 2);
			
			this.tempH_3.fishDir_ = Def.DIR_UP;
			this.tempH_3.direction_ = Def.DIR_UP;
			this.tempH_3.Draw(g, POS_X3,  120 + LIST2_HEIGHT*0, 0, false);
			this.tempH_3.fishDir_ = Def.DIR_RIGHT;
			this.tempH_3.direction_ = Def.DIR_RIGHT;
			this.tempH_3.Draw(g, POS_X3,  120 + LIST2_HEIGHT*1, 0, false);
			this.tempH_3.fishDir_ = Def.DIR_DOWN;
			this.tempH_3.direction_ = Def.DIR_DOWN;
			this.tempH_3.Draw(g, POS_X3,  120 + LIST2_HEIGHT*2, 0, false);
			this.tempH_3.fishDir_ = Def.DIR_LEFT;
			this.tempH_3.direction_ = Def.DIR_LEFT;
			this.tempH_3.Draw(g, POS_X3,  120 + LIST2_HEIGHT*3, 0, false);
			g.SetColor(255,  255,  255);
			g.DrawString(this.tempH_3.name_, POS_X3 + 20, 220, 2);
			
			this.tempH_4.fishDir_ = Def.DIR_UP;
			this.tempH_4.direction_ = Def.DIR_UP;
			this.tempH_4.Draw(g, POS_X4,  120 + LIST2_HEIGHT*0, 0, false);
			this.tempH_4.fishDir_ = Def.DIR_RIGHT;
			this.tempH_4.direction_ = Def.DIR_RIGHT;
			this.tempH_4.Draw(g, POS_X4,  120 + LIST2_HEIGHT*1, 0, false);
			this.tempH_4.fishDir_ = Def.DIR_DOWN;
			this.tempH_4.direction_ = Def.DIR_DOWN;
			this.tempH_4.Draw(g, POS_X4,  120 + LIST2_HEIGHT*2, 0, false);
			this.tempH_4.fishDir_ = Def.DIR_LEFT;
			this.tempH_4.direction_ = Def.DIR_LEFT;
			this.tempH_4.Draw(g, POS_X4,  120 + LIST2_HEIGHT*3, 0, false);
			g.SetColor(255,  255,  255);
			g.DrawString(this.tempH_4.name_, POS_X4 + 20, 240, 2);
			
			this.tempH_5.fishDir_ = Def.DIR_UP;
			this.tempH_5.direction_ = Def.DIR_UP;
			this.tempH_5.Draw(g, POS_X5,  120 + LIST2_HEIGHT*0, 0, false);
			this.tempH_5.fishDir_ = Def.DIR_RIGHT;
			this.tempH_5.direction_ = Def.DIR_RIGHT;
			this.tempH_5.Draw(g, POS_X5,  120 + LIST2_HEIGHT*1, 0, false);
			this.tempH_5.fishDir_ = Def.DIR_DOWN;
			this.tempH_5.direction_ = Def.DIR_DOWN;
			this.tempH_5.Draw(g, POS_X5,  120 + LIST2_HEIGHT*2, 0, false);
			this.tempH_5.fishDir_ = Def.DIR_LEFT;
			this.tempH_5.direction_ = Def.DIR_LEFT;
			this.tempH_5.Draw(g, POS_X5,  120 + LIST2_HEIGHT*3, 0, false);
			g.SetColor(255,  255,  255);
			g.DrawString(this.tempH_5.name_,POS_X5 + 20, 220, 2);
		}
		
		/// <summary>
		/// Draws up to 20 entries of AppData.animalData_, each in four directions. It changes
		/// frame_ and dir_ on those shared entries rather than on copies it makes.
		/// </summary>
		public void DrawAllAnimal(Graphics g)
		{
			int LIST4_HEIGHT = 22;
			int tY = 0;
			int tCol = 0;
			for(int i = 0 ; i < 20 ; ++i)
			{
				// At i = 10, tY reaches 10 and wraps to 0 with tCol set to 80, so entries 10..19
				// form a second column. tCol never returns to 0.
				if(tY >= 10){
					tY -= 10;
					tCol = 80;
				}
				// Stops early when fewer than 20 animals exist.
				if(i >= AppData.animalData_.Length)
				{
					break;
				}
				Animal tAni = AppData.animalData_[i];
				// Each Draw advances the shared entry's frame_. dir_ ends at 3 after the four
				// draws.
				tAni.frame_ ++;
				tAni.dir_ = 0;
				tAni.Draw(g, 0+tCol , 40 + LIST4_HEIGHT * tY);
				tAni.dir_ = 1;
				tAni.Draw(g, 20+tCol, 40 + LIST4_HEIGHT * tY);
				tAni.dir_ = 2;
				tAni.Draw(g, 40+tCol, 40 + LIST4_HEIGHT * tY);
				tAni.dir_ = 3;
				tAni.Draw(g, 60+tCol, 40 + LIST4_HEIGHT * tY);
				tY ++;
			}
		}
		
		/// <summary>
		/// Shows the selected atlas image over a checkerboard, scaled to fit 240x240, with pixel
		/// and image usage figures and the atlas position.
		/// </summary>
		public void DrawAtlasInfo(Graphics g)
		{	
			ImageAtlasManager man = ImageAtlasManager.GetInstance();
			
			if(man.GetAtlasCount() > 0)
			{
				ImageAtlas atlas = man.GetAtlas(atlasIndex_);
				if(atlas != null)
				{
					Image image = atlas.GetImage();
					// Keeps the aspect ratio: a 512x256 image gives 240x120, a 256x512 image gives
					// 120x240, and a square image stays 240x240.
					int width = 240;
					int height = 240;
					if(image.GetWidth() > image.GetHeight()){
						height = height * image.GetHeight() / image.GetWidth();
					}
					if(image.GetWidth() < image.GetHeight()){
						width = width * image.GetWidth() / image.GetHeight();
					}
					
					int x = 0;
					int y = 30;
					int gridsize = 8;
					
					int cnt = 0;
					for(int gy = 0 ; gy < height ; gy += gridsize)
					{
						// cnt restarts from the row index and rises once per cell, so the shade
						// alternates along both x and y.
						cnt = gy/gridsize;
						for(int gx = 0 ; gx < width ; gx += gridsize)
						{
							int tx = x + gx;
							int ty = y + gy;
							if(cnt % 2 == 0)
							{
								g.SetColor(255,  255,  255);
							}
							else
							{
								g.SetColor(240,  240,  240);
							}
							g.FillRect(tx,  ty,  gridsize,  gridsize);
							
							++cnt;
						}
					}
					
					// Draws the whole source image into the scaled box on top of the checkerboard.
					g.DrawScaledImage(image,  x,  y,  width,  height,  0, 0,  image.GetWidth(),  image.GetHeight());
					int pixel;
					int pixel_usage;
					int count, usage, max;
					// Fills the pixel totals and image counts used in the summary line below.
					atlas.GetAtlasInfo(out pixel, out pixel_usage, out count, out max, out usage);
					
					g.SetColor(255,  255,  255);
					// Integer percentage: pixel 1000 and pixel_usage 250 give 25. The over part is
					// added only when usage is below max, and shows max - usage.
					g.DrawString("pixel[" + Format(pixel_usage * 100 / pixel, 3) + "%] " +
						"images[" + usage + "/" + max + "枚] " + 
						( usage < max ? " over[" + (max-usage) + "枚]" : string.Empty), 
					1, view_.GetGameHeight() - 30 - 40 - 50 - 1, 64);
				}
			}
			
			// The title turns red, with a marker, when select_ is 1.
			if( select_ != 1){
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));					
			}else{
				g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
			}
			
			g.DrawString("アトラスID  << " + this.atlasIndex_ + "/" + ImageAtlasManager.GetInstance().GetAtlasCount() + " >>", 20,  30);
			if(select_ == 1){
				g.DrawString("●", 20, 30, 4);
			}
			// Leaves the colour set to red after returning.
			g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
		}
		public override bool Finish()
		{
			base.Finish();
			return true;
		}
		/// <summary>
		/// Masks the type with TOUCH_MASK first. Select touches report select_, and every other
		/// type is passed to the base class already masked.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type = type&GameView.TOUCH_MASK;
			switch(type)
			{
			case GameView.TOUCH_SELECT:
				return select_;			
			}
			return base.GetTouchValue(type, index);
		}
		/// <summary>
		/// Same masking. A select touch stores its value straight into select_ and skips the base
		/// class.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = type&GameView.TOUCH_MASK;
			switch(type)
			{
			case GameView.TOUCH_SELECT:
				select_ = value;
				return;			
			}
			base.SetTouchValue(type, value);
		}
				
		/// <summary>
		/// Opens a form for a talk found by its tag, choosing the kind from half-open ranges of the
		/// tag value.
		/// </summary>
		public void DebugMakeTalkForm2( int talkId )
		{
			Assets.Scripts.data.Talk tTalk = AppData.GetTargetTalk( talkId );
		
			if( tTalk == null )
			{
				// An unknown tag only logs and returns, so nothing is pushed.
				Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
				return;
			}
			
			// Tags in [TALK_EVENT_START, TALK_EVENT_END) open an event form with true. Tags in
			// [TALK_EVENT_END, TALK_FACILITY_START) open it with false. All other tags go to
			// MakeTalkForm.
			if( talkId >= Def.TALK_EVENT_START && talkId < Def.TALK_EVENT_END )
			{
				this.Push( SubForm.MakeEventForm( tTalk.text_ , string.Empty, true ) );
			}
			else if( talkId >= Def.TALK_EVENT_END && talkId < Def.TALK_FACILITY_START )
			{
				this.Push( SubForm.MakeEventForm( tTalk.text_ , string.Empty, false ) );
			}
			else
			{
				this.Push( SubForm.MakeTalkForm( tTalk ) );
			}
	
		}
		
		/// <summary>
		/// Previews balloon tFukidashiId at (x, y). Draw calls it on page 0 at (200, 200).
		/// </summary>
		public void DrawFukidashi( Graphics g , int x , int y )
		{
			string fukidashiStr = string.Empty;
			
			/// 施設利用吹き出し
			if( tFukidashiId >= Def.STAGE_DATA_USE_START )
			{
				// Facility ids are offsets into useChipFukidashi_: STAGE_DATA_USE_START + 3 reads
				// element 3 of the list built by CulcUseChipFukidashi.
				int tNum = tFukidashiId - Def.STAGE_DATA_USE_START ;
				// Both branches pass the text through Language.LT with an empty second argument
				// and trim the result.
				fukidashiStr = Language.LT( AppData.useChipFukidashi_.ElementAt( tNum ) , string.Empty ).Trim();
			}
			else
			{
				fukidashiStr = Language.LT( AppData.GetFukidashiStr(tFukidashiId) , string.Empty ).Trim();
			}
			
			// A new Balloon is built on every call with Def.COL_SHADOW, so a changed id shows on
			// the next frame.
			Balloon fuki = new Balloon( fukidashiStr , Def.COL_SHADOW);
			fuki.Draw(g, x , y );
			
		}
	}
}
