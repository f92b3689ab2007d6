/*
 * Supports a composition screen and a contest ranking screen. CheckCompositable and
 * DrawCompositionInfoWindow read the same six-slot need list from a CompItem and compare it
 * against GameForm.haveItemAll_; the window only registers its compose touch when every used slot
 * is covered and the buy limit is not reached. DrawParkRankingWindow is called once per frame with
 * frame_ as its clock. On each call it turns the static cont_point_sum2 into a rank through
 * CulcRanking_score and ConvertRankingRank, then animates the digits and messages as frame_ grows.
 */
using System;
using Assets.Scripts.data;
using main;
using surface;
using game;
using data;
using bririlin.unity.ui;




namespace form
{
	public partial class SubForm:MyFormBase
	{



		/// <summary>
		/// In DrawCompositionInfoWindow this value is also the index into resCom_.seb for both
		/// arrow sprites.
		/// </summary>
		public const int TYPE_RANKING   = 55;




		public const int TYPE_ENFORCE   = 57;





		public const int TYPE_CHALLENGE_FISH = 75;







		public const int TYPE_CHALLENGE_PLANT = 76;






		public const int TYPE_DIALOG_LOCK = 80;






		public const int TYPE_DEVELOP_CHIP = 83;



		/// <summary>
		/// In DrawParkRankingWindow this is the frame_ value from which the confirm button and its
		/// touch appear.
		/// </summary>
		public const int SHOOT_LIMIT_RIGHT = 220;



		public const int VOTE_TARGET_X_2 = 122;





		/// <summary>
		/// The need list is read as three (item kind, count) pairs at indices 0-1, 2-3 and 4-5. A
		/// pair with a negative kind or a count of zero or less is skipped, so an all-empty list
		/// returns true. One short pair is enough to return false.
		/// </summary>
		public bool CheckCompositable( int id)
		{
			CompItem citem = AppData.GetTargetCompItem(id);
			int[] needItem = citem.GetNeedItemList();
			
			bool compOK = true;
			
			
			if( needItem[0] >= 0 && needItem[1] > 0)
				if( GameForm.haveItemAll_[needItem[0]] < needItem[1]){
					compOK = false;
				}
			if( needItem[2] >= 0 && needItem[3] > 0)
				if( GameForm.haveItemAll_[needItem[2]] < needItem[3])
			{
					compOK = false;
			}
			if( needItem[4] >= 0 && needItem[5] > 0)
				if( GameForm.haveItemAll_[needItem[4]] < needItem[5])
			{
					compOK = false;
			}
			return compOK;
		}

		

		


		/// <summary>
		/// This is the animation clock read by both draw methods; the ranking sequence uses
		/// absolute thresholds on it, from 15 up to 220.
		/// </summary>
		int frame_ = 0;	

		int award_point = 0;

		public void DrawCompositionInfoWindow( bririlin.unity.ui.Graphics g)
		{

			
			int size = CompItem.GetCompositionEstimateListAmount();
			
			
			// The title text receives the 1-based selection index and the list size, joined by a
			// tab.
			DrawNewWindow( 120*2-18, 180,  g,  14, 32, 211, 135, LT( "合成情報 <0>/<1>", (equipSelect_ + 1) + "\t" + size));
			g.SetOrigin( 0, boxOffY_ALL_+20);

			
			// This shifts the origin just set, so the net origin Y is boxOffY_ALL_+9.
			g.SetOrigin( 0,g.GetOriginY()-11);
			
			//キットのアイテム情報を取得
			CompItem citem = AppData.GetTargetCompItem(compInfoItemId_);
			int[] needItem = citem.GetNeedItemList();

			


			apdat_.resCom_.DrawSeb(g, 17f, 66f, 57, 0);
			
			// 使用アイテム
			apdat_.resCom_.DrawSeb(g, 25f, 130f, 57, 3);
			apdat_.resCom_.DrawSeb( g, 25f, 152f, 57, 3);
			apdat_.resCom_.DrawSeb( g, 25f, 174f, 57, 3);
			bool compOK = true;
			// This repeats the slot checks of CheckCompositable, but also draws the rows, so
			// compOK here must keep matching that method.
			if( needItem[0] >= 0 && needItem[1] > 0){
				if( GameForm.haveItemAll_[needItem[0]] >= needItem[1]){
					apdat_.resCom_.DrawSeb( g, 25f, 130f, 57, 1);
				}else{
					apdat_.resCom_.DrawSeb( g, 25f, 130f, 57, 2);
					compOK = false;
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);

				g.DrawString( data.Item.GetName( needItem[0]), 79f, 135f, 2);
				
				// The required count is drawn at x 146 and the held count at x 201 on the same
				// row, 22 px below the previous row.
				apdat_.DrawNumImage( g, 10, needItem[1], 146, 136, 4);
				apdat_.DrawNumImage( g, 10, GameForm.haveItemAll_[needItem[0]], 201, 136, 4);
				
				int rare = data.Item.GetRareFromKind( needItem[0]);
				
				
				
				int rareX = 31;
				int rareY = 129;
				DrawRareGauge( g, rare, rareX, rareY);
				data.Item.DrawDirectClipping( g, 40, 142, needItem[0], 20, 20);
			}
			
			if( needItem[2] >= 0 && needItem[3] > 0){
				if( GameForm.haveItemAll_[needItem[2]] >= needItem[3]){
					apdat_.resCom_.DrawSeb( g, 25f, 152f, 57, 1);
				}else{
					apdat_.resCom_.DrawSeb( g, 25f, 152f, 57, 2);
					compOK = false;
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString( data.Item.GetName( needItem[2]), 79f, 157f, 2);
				
				apdat_.DrawNumImage( g, 10, needItem[3], 146, 158, 4);
				apdat_.DrawNumImage( g, 10, GameForm.haveItemAll_[needItem[2]], 201, 158, 4);
				
				int rare = data.Item.GetRareFromKind( needItem[2]);
				
				
				
				int rareX = 31;
				int rareY = 151;
				DrawRareGauge( g, rare, rareX, rareY);
				data.Item.DrawDirectClipping( g, 40, 164, needItem[2], 20, 20);
			}
			
			
			
			if( needItem[4] >= 0 && needItem[5] > 0){
				if( GameForm.haveItemAll_[needItem[4]] >= needItem[5]){
					apdat_.resCom_.DrawSeb( g, 25f, 174f, 57, 1);
				}else{
					apdat_.resCom_.DrawSeb( g, 25f, 174f, 57, 2);
					compOK = false;
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				
				g.DrawString( data.Item.GetName( needItem[4]), 79f, 179f, 2);
				
				apdat_.DrawNumImage( g, 10, needItem[5], 146, 180, 4);
				apdat_.DrawNumImage( g, 10, GameForm.haveItemAll_[needItem[4]], 201, 180, 4);
				
				int rare = data.Item.GetRareFromKind( needItem[4]);
				
				
				
				int rareX = 31;
				int rareY = 173;
				DrawRareGauge( g, rare, rareX, rareY);
				data.Item.DrawDirectClipping( g, 40, 186, needItem[4], 20, 20);
			}
			
			
			apdat_.DrawHasen( g, 24,  122, 64, 1);
			apdat_.DrawHasen( g, 151,  122, 64, 1);
			
			g.ClearClip();

			apdat_.resCom_.DrawSeb( g, 94f, 117f, 57, 4);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			
			g.DrawString( CompItem.GetName(compInfoItemId_), 98f, 82f, 2);
			
			//説明文
			string capStr = string.Empty;
			
			
			
			capStr = CompItem.GetCaption(compInfoItemId_);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString2( LF("9"), capStr, 120f, 99f, 2);
			
			citem.DrawIcon( g, 26, 80);
			
			CompItem comp = AppData.GetTargetCompItem(compInfoItemId_);
			int rareComp = comp.rare_;
			int rareCompX = 48;
			int rareCompY = 76;
			
			DrawRareGauge( g, rareComp, rareCompX, rareCompY);
			
			
			apdat_.DrawNumImage( g, 10, GameForm.haveCompItemAll_[compInfoItemId_], 201, 83, 4);
			int haveNum = GameForm.haveCompItemAll_[compInfoItemId_];
			
			// Example: with buyLimit_ 3 and 3 held, leftNum is 0 and the disabled text replaces
			// the button whatever compOK says.
			int leftNum = comp.buyLimit_ - haveNum;
			
			if( leftNum <= 0){
				g.SetColor( 22, 22, 22);
				g.DrawString( "これ以上作れません", 120f, 204f, 2);
			}
			else{
				if( compOK) {
					g.SetColor( AppData.COLOR_SELECT_FILL);
					g.FillRect( 84f, 202f, 70f, 16f);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString( "合成する", 120f, 204f, 2);
					apdat_.resCom_.seb[7].Draw(g, 157f, 209f, apdat_.resCom_.img, -1);
					
					int touchSize_x = 40;
					int touchSize_y = 30;
					
					// Touch id 2 exists only in this branch, so a compose press is possible only
					// when both the limit and the materials allow it.
					GameView.AddTouch(g, 2, 120-touchSize_x, 209 - touchSize_y/2, touchSize_x*2, touchSize_y);
				}
				else {
					g.SetColor( 110, 110, 110);
					g.DrawString( "合成する", 120f, 204f, 2);
				}
			}
			
			// frame_%20/5 steps through 0 to 3 and back every 20 frames, so the arrows move
			// outward by up to 3 px; at frame_ 17 the offset is 3.
			GameView.AddTouch(g, 1, 120-ARROR_WIDTH-6-frame_%20/5, 49, apdat_.resCom_.seb[TYPE_RANKING], 3, GameView.KEYID_LEFT);
			GameView.AddTouch(g, 1, 120+ARROR_WIDTH+3+frame_%20/5, 49, apdat_.resCom_.seb[TYPE_RANKING], 2, GameView.KEYID_RIGHT);
		}
		/// <summary>
		/// One sprite is drawn per point of val, 6 px apart from x; a val of zero or less draws
		/// nothing.
		/// </summary>
		public static void DrawRareGauge(Graphics g,int val,int x,int y)
		{
			int amount = val;
			
			for( int i = 0; i < amount; i++)
			{
				AppData.GetInstance().resCom_.DrawSeb( g, x + i*6,y, 97, 1);
				
			}
		}

		public void DrawParkRankingWindow( bririlin.unity.ui.Graphics g)
		{
			
			string msg_award = string.Empty;
			string msg_type  = string.Empty;
			
			int target_score = 100;
			// Clear counts 0 to 4 pick the target score; any other count keeps 100 and leaves
			// msg_type empty.
			switch( GameForm.contestClearCount_)
			{
			case 0:
				target_score = 320;
				break;
			case 1:
				target_score = 800;
				break;
			case 2:
				target_score = 1300;
				break;
			case 3:
				target_score = 2000;
				break;
			case 4:
				target_score = 3000;
				break;
			}
			
			// The rank is recomputed on every call from cont_point_sum2, so the digits track any
			// change to that total.
			nowRank = CulcRanking_score( 1, target_score);
			
			switch( GameForm.contestClearCount_)
			{
			case 0:
				msg_type ="地域公園ランキング";
				break;
			case 1:
				msg_type ="全国公園ランキング";
				break;
			case 2:
				msg_type ="世界公園ランキング";
				break;
			case 3:
				msg_type ="宇宙公園ランキング";
				break;
			case 4:
				msg_type ="ｶｲﾛ公園ランキング";
				break;
			}

			award_point = cont_point_sum2;

			
			DrawNewWindow( 120*2-30, 180,  g,  20, 33, 199, 138, "ランキング発表");
			g.SetOrigin( 0, boxOffY_ALL_+20);
			
			//タイトルと、取得ポイント表示
			int ofsX = -7;
			// (frame_ / 15) % 4 repeats a four-frame cycle every 60 frames.
			apdat_.resCom_.DrawSeb(g, 29f, (72 + 12) + ofsX, 201, (frame_ / 15) % 4);
			g.SetColor( 22, 22, 22);
			g.DrawString( msg_type , 33f, 60f, 1);
			g.SetColor( 22, 22, 255);
			if (!GameDefines.ISForShenHe) {
				g.DrawString( award_point + " P", 202f, 60f, 4);
			} else {
				g.DrawString( award_point + " 点", 202f, 60f, 4);
			}
			
			
			int waterDrop_timeOfs = 0;
			// With the offset at 0, the digit timing is frame_ itself.
			int waterDrop_time = (frame_ - waterDrop_timeOfs);
			int waterDrop_min = 20;
			int waterDrop_max1 = 50;
			
			
			int waterDrop_max2 = 120;
			int waterDrop_max3 = 80;
			
			
			int numDrawY = 82+22 + ofsX;
			
			
			
			
			
			int rankViewing = nowRank;
			
			// The rank is split into digits; 237 gives H=2, T=3, U=7. ConvertRankingRank caps the
			// rank at 999, so H is a single digit.
			int rankViewingH = rankViewing/100;
			int rankViewingT = (rankViewing - rankViewingH*100)/10;
			int rankViewingU = rankViewing - rankViewingH*100 - rankViewingT*10;
			
			int dispCnt = 1;
			if( rankViewingH != 0) dispCnt++;
			if( rankViewingT != 0) dispCnt++;
			
			
			if( dispCnt == 3)
			{
				waterDrop_max2 = 120;
				waterDrop_max3 = 80;
				waterDrop_max1 = 50;
			}
			else if( dispCnt == 2)
			{
				waterDrop_max2 = 120;
				waterDrop_max3 = 80;
				waterDrop_max1 = 50;
			}
			else if( dispCnt == 1)
			{
				waterDrop_max2 = 120;
				waterDrop_max3 = 80;
				waterDrop_max1 = 50;
			}
			
			
			int numDrawPosX = -13+40 + 80;
			
			
			
			// From frame 20 each digit shows a random value; the hundreds digit settles at 50, the
			// tens at 80 and the units at 120.
			if( waterDrop_time >= waterDrop_min && waterDrop_time < waterDrop_max1)
			{
				apdat_.DrawNumImage( g,  198, main.AppData.Random( 9) + 1, numDrawPosX+8, numDrawY, 4);
			}
			else if( waterDrop_time >= waterDrop_max1 && rankViewingH != 0)
			{
				apdat_.DrawNumImage( g,  198, rankViewingH, numDrawPosX+8, numDrawY, 4);
			}
			
			
			if( waterDrop_time >= waterDrop_min && waterDrop_time < waterDrop_max3)
			{
				apdat_.DrawNumImage( g,  198, main.AppData.Random( 9) + 1, numDrawPosX+16, numDrawY, 4);
			}
			else if( waterDrop_time >= waterDrop_max3)
			{
				if( !( rankViewingH == 0 && rankViewingT == 0))
				{
					apdat_.DrawNumImage( g,  198, rankViewingT, numDrawPosX+16, numDrawY, 4);
				}
			}
			
			if( waterDrop_time >= waterDrop_min && waterDrop_time < waterDrop_max2)
			{
				apdat_.DrawNumImage( g,  198, main.AppData.Random( 9) + 1, numDrawPosX+24, numDrawY, 4);
			}
			else if( waterDrop_time >= waterDrop_max2)
			{
				apdat_.DrawNumImage( g,  198, rankViewingU, numDrawPosX+24, numDrawY, 4);
			}
			
			
			//輪郭
			apdat_.resCom_.DrawSeb( g, 105f + 32, 111f + ofsX, 196, 1);
			
			//稲妻エフェクト
			if( frame_ > 150)
			{
				int timeOfs_followRing = -50 - ofsX - 8;
				
				g.SetClip( 29f, 85f, 178f, 25f);
				apdat_.resCom_.DrawSeb( g, 0, -timeOfs_followRing, 197, frame_/4);
				
				// The +60 modulo 40 puts this second copy 20 frames out of phase with the first.
				int time2 = (frame_ + 20 + 40)%40;
				
				apdat_.resCom_.DrawSeb( g, 0, -timeOfs_followRing, 197, time2/4);
				g.ClearClip();
			}
			
			
			if( frame_ >= 120 && frame_ < 130)
			{
				// time5 runs from 0 to 9, so time5/2 plays effect frames 0 to 4 over frames 120 to
				// 129.
				int time5 = frame_ - 120;
				apdat_.resEffect_.DrawSeb( g, 121f, 110 + ofsX, 3, time5/2);
			}
			
			int msgY = 167;
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			
			if( frame_ > 0 && frame_ <= 60)
			{
				g.DrawString( LT( 71 ) + msg_award, 120f, msgY, 2);
			}
			
			if( frame_ > 60 && frame_ < 150)
			{
				// The stored rank for this clear count is shown as the previous result; the value
				// 1000 selects the first-attempt line instead.
				int checkGetrank = GameForm.allAwardResult_[ GameForm.contestClearCount_ ];
				if(checkGetrank == 1000){
					g.DrawString2( "今回初挑戦との事ですが順位は…", 120f, msgY, 2);//これはセリフ
				} else {
					g.DrawString2( LT( 73 ) + checkGetrank + LT( 1 ) + LT( 76 ), 120f, msgY, 2);
				}
			}
			
			if( frame_ > 150 && frame_ <= 180)
			{
				// The flag means jingle_ is set to 20 only once until rankingSEPlayed_ is cleared
				// elsewhere.
				if( rankingSEPlayed_ == false)
				{
					jingle_ = 20;
					rankingSEPlayed_=true;
				}
				g.DrawString( LT( 73 ) + nowRank + LT( 1 ) + LT( 76 ), 120f, msgY, 2);
			}
			if( frame_ > 180)
			{
				g.DrawString( "おめでとうございます!!", 120f, msgY, 2);
			}
			
			if( frame_ >= SHOOT_LIMIT_RIGHT)
			{
				int posYOfs = -8;
				
				g.SetColor( AppData.COLOR_SELECT_FILL);
				g.FillRect( 99f, 122 + 79 + posYOfs, 40f,16f);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString( "了解", 120f, 122 + 82 + posYOfs, 2);
				apdat_.resCom_.seb[7].Draw(g, 122 + 21f, 122 + 88f + posYOfs, apdat_.resCom_.img, -1);
				GameView.AddTouch(2);
				
			}
		}
		
		
		
		
		
		
		
		
		

		
		/// <summary>
		/// The list is rebuilt from scratch, holding the indices of every true entry of
		/// GameForm.spotZukan_ in ascending order.
		/// </summary>
		public void CulcNowSpotList( )
		{

			nowSpotList_.RemoveAllElements();
			for( int i = 0; i < GameForm.spotZukan_.Length; i++)
			{
				if( GameForm.spotZukan_[i]==true)
				{
					nowSpotList_.AddElement( 
					                        i);
				}
			}
			
		}	
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		public static  int CulcRanking_score( int lv, int clearPoint)
		{
			int ret = 0;
			
			int score = 0;
			
			int point = 0;
			
			// The score comes from the static cont_point_sum2, not from any parameter; only
			// clearPoint reaches the conversion.
			score =  cont_point_sum2;
			point = clearPoint;
			
			//いまの周回で獲得したスコアを元に

			ret = ConvertRankingRank( score, point);
			
			return ret;
		}
		/// <summary>
		/// The percentage uses integer division, so a targetScore of 0 throws
		/// DivideByZeroException, and a very large score can overflow score*100.
		/// </summary>
		public static int ConvertRankingRank( int score, int targetScore)
		{
			int ret = 0;
			
			int temp = 0;
			
			// ポイント比率
			int percentage = score*100/targetScore;
			
			int ofsRank = 0;	
			// Below 100%, an odd percentage adds 1 to the rank. A negative odd percentage also
			// gets 1, because C#'s % keeps the sign.
			if( (int)(percentage)%2 == 0 )
				ofsRank = 0;
			else
				ofsRank = 1;
			
			
			
			if( (int)(percentage) >= 100)
				ofsRank = 0;
			
			// 順位に変換
			if( percentage >= 100)
			{	
				ret = 1;
			}
			else if( percentage >= 75 )
			{
				temp = percentage - 75;
				ret		 = 50 - temp*2;
			}
			else if( percentage >= 50 )
			{
				temp = percentage - 50;
				ret      = 250 - temp*8;
			}
			else if( percentage >= 25 )
			{
				temp = percentage - 25;
				ret      = 500 - temp*10;
			}
			else
			{
				// At 0% the rank is 1000, which the cap below turns into 999; a negative
				// percentage also ends at 999.
				temp = percentage;
				ret      = 1000 - temp*20;
			}
			
			ret += ofsRank;
			if( ret >= 999)
				ret = 999;
			return ret;
		}
		
		
		

	}
}
