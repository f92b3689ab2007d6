/*
 * Keeps a list of material records (makeUseObject_, each a float[] read through L.OFS_* offsets)
 * and handles merging their stats, hit tests, touching and dragging, erasing, bursting, collecting
 * into the player's holdings and spawning bonus materials. A separate pool of 50 effect slots in
 * makeUseEffect_ is filled by AddMakeEffect, aged and freed by UpDateMakeEffect and rendered by
 * DrawMakeEffect, so the update and draw calls must run each frame for effects to expire.
 * BurstMakeUseObject removes the same index from makeUseObject_, makeUseHistoryKindList_ and
 * makeUseHistoryTypeList_, which keeps the three lists aligned by index. Static helpers sort
 * paired arrays, find the chips that summed stats qualify for, and build the shared estList
 * through the static scratch arrays retC and tR.
 */
using UnityEngine;
using System.Linq;

using data;
using java.lang;
using bririlin.unity.ui;
using main;
using Graphics = bririlin.unity.ui.Graphics;

namespace form{
//サブフォーム共通クラス

public partial class SubForm : MyFormBase
{

//*************************
//*使用モジュール/アイテム
//*************************
//マージしたデータの作成
public void MergeObject(float[] obj,float[] dst,float mag)
{

	//後で経験値処理を行うので取っておく
	int oldBlockSport = (int)dst[ L.OFS_SPORT ];
	int oldBlockNature = (int)dst[ L.OFS_NATURE ];
	int oldBlockFun = (int)dst[ L.OFS_FUN ];
	int oldBlockComfort = (int)dst[ L.OFS_COMFORT ];
	int oldBlockAll = (int)dst[ L.OFS_SP ];

	int newBlockSport = 0;
	int newBlockNature = 0;
	int newBlockFun = 0;
	int newBlockComfort = 0;
	int newBlockAll = 0;

	// Rarity, heal and cool values are added unscaled, while the five stat offsets below are
	// scaled by mag; obj sport 3 with mag 1.5 adds 4.5 to dst.
	dst[ L.OFS_BASERARE ] += obj[ L.OFS_BASERARE ];
	dst[ L.OFS_AREARARE ] += obj[ L.OFS_AREARARE ];
	dst[ L.OFS_COLORRARE ] += obj[ L.OFS_COLORRARE ];
	dst[ L.OFS_WEIGHTRARE ] += obj[ L.OFS_WEIGHTRARE ];
	dst[ L.OFS_HEALVALUE ] += obj[ L.OFS_HEALVALUE ];
	dst[ L.OFS_HEALIMAGEVALUE ] += obj[ L.OFS_HEALIMAGEVALUE ];
	dst[ L.OFS_HEALTYPEVALUE ] += obj[ L.OFS_HEALTYPEVALUE ];
	dst[ L.OFS_HEALCOMPOBASEVALUE ] += obj[ L.OFS_HEALCOMPOBASEVALUE ];
	dst[ L.OFS_COOLVALUE ] += obj[ L.OFS_COOLVALUE ];
	dst[ L.OFS_COOLIMAGEVALUE ] += obj[ L.OFS_COOLIMAGEVALUE ];
	dst[ L.OFS_SPORT ] += obj[ L.OFS_SPORT ]*mag;
	dst[ L.OFS_NATURE ] += obj[ L.OFS_NATURE ]*mag;
	dst[ L.OFS_FUN ] += obj[ L.OFS_FUN ]*mag;
	dst[ L.OFS_COMFORT ] += obj[ L.OFS_COMFORT ]*mag;
	dst[ L.OFS_SP ] += obj[ L.OFS_SP ]*mag;

	newBlockSport = (int)dst[ L.OFS_SPORT ];
	newBlockNature = (int)dst[ L.OFS_NATURE ];
	newBlockFun = (int)dst[ L.OFS_FUN ];
	newBlockComfort = (int)dst[ L.OFS_COMFORT ];
	newBlockAll = (int)dst[ L.OFS_SP ];

	// Each scaled stat is truncated to int on its own for the GOUSEI tallies, so obj sport 3 with
	// mag 1.5 adds 4.5 to OFS_SPORT but only 4 to OFS_GOUSEI_SPORT; DrawUpGouseiParam shows these
	// tallies.
	int objSport = (int)(obj[ L.OFS_SPORT ]*mag);
	int objNature = (int)(obj[ L.OFS_NATURE ]*mag);
	int objFun = (int)(obj[ L.OFS_FUN ]*mag);
	int objComfort = (int)(obj[ L.OFS_COMFORT ]*mag);
	int objAll = (int)(obj[ L.OFS_SP ]*mag);

	dst[ L.OFS_GOUSEI_SPORT ] += objSport;
	dst[ L.OFS_GOUSEI_NATURE ] += objNature;
	dst[ L.OFS_GOUSEI_FUN ] += objFun;
	dst[ L.OFS_GOUSEI_COMFORT ] += objComfort;
	dst[ L.OFS_GOUSEI_SP ] += objAll;

	// Experience is applied only when dst is a block or chip with OFS_STATUS 1; SetEraseObject
	// sets status to 0, so a record reserved for erase gains no experience.
	if( ( int )dst[ L.OFS_KIND ]==Layout.KIND_BLOCK && ( int )dst[ L.OFS_STATUS ]==1 ){
		//ブロックの場合
		//ブロックの経験値を上げる
		int exp = (int)obj[ L.OFS_EXP ];
		// Block experience is kept per block id in GameForm.blockExpAll_, not in the record.
		GameForm.blockExpAll_[ (int)dst[ L.OFS_ID ] ] += exp;

		//経験値の分のお金をもらえる
		AddMakeExp( CONTEST_END_FRAME , (int)(dst[ L.OFS_Y ]+dst[ L.OFS_H ])-10 , exp );

		// The first level threshold comes from GetNeedBlockExp using the current level and
		// OFS_SUBID; later thresholds come from blockLvExpTable.
		int blockNeedExp = GameForm.GetNeedBlockExp( GameForm.blockLvAll_[ (int)dst[ L.OFS_ID ] ],(int)dst[ L.OFS_SUBID ] );

		// Stats are captured before any level-up so the loop below can add the gain to the makeUp
		// totals.
		Block srcBlock = main.AppData.blockData_.ElementAt( (int)dst[ L.OFS_ID ] );
		int blockSport = srcBlock.GetParamSport_();
		int blockNature = srcBlock.GetParamNature_();
		int blockFun = srcBlock.GetParamFun_();
		int blockComfort = srcBlock.GetParamComfort_();

		// Can level up several times in one merge: with 250 stored exp and a need of 100 per
		// level, two passes run and 50 exp remains.
		for( ; GameForm.blockExpAll_[ (int)dst[ L.OFS_ID ] ]>=blockNeedExp ; ){
			GameForm.blockExpAll_[ (int)dst[ L.OFS_ID ] ] -= blockNeedExp;
			GameForm.blockLvAll_[ (int)dst[ L.OFS_ID ] ]++;

			//lvが上がりステータスが変わる
			srcBlock = main.AppData.blockData_.ElementAt( (int)dst[ L.OFS_ID ] );
			// The difference is taken against the stats captured before the loop, not against the
			// previous pass.
			makeUpSport += (int)srcBlock.GetParamSport_() - blockSport;
			makeUpNature += (int)srcBlock.GetParamNature_() - blockNature;
			makeUpFun += (int)srcBlock.GetParamFun_() - blockFun;
			makeUpComfort += (int)srcBlock.GetParamComfort_() - blockComfort;
			// A level-up marks the record with TYPE_INVITE and starts the level-up status display
			// timer.
			dst[ L.OFS_FORM ] = SubForm.TYPE_INVITE;
			showLvupStatus_ = SubForm.SHOW_LVUP_STATUS_FRAME;
			//次のlvの時の必要経験値を求める
			blockNeedExp = GameForm.blockLvExpTable[GameForm.blockLvAll_[ (int)dst[ L.OFS_ID ] ]];
		}
	}else if( ( int )dst[ L.OFS_KIND ]==Layout.KIND_CHIP && ( int )dst[ L.OFS_STATUS ]==1 ){
	//チップの場合
	//チップの経験値を上げる
		int exp = (int)obj[ L.OFS_EXP ];
		// Chip stats are captured before AddExp so the gain can be measured if it reports a
		// level-up.
		Chip srcChip = main.AppData.chipData_[ (int)dst[ L.OFS_ID ] ];
		int chipSport = srcChip.GetParamSport_();
		int chipNature = srcChip.GetParamNature_();
		int chipFun = srcChip.GetParamFun_();
		int chipComfort = srcChip.GetParamComfort_();

		// The flag returned by AddExp decides whether the stat gain below is added to the makeUp
		// totals.
		bool flag = main.AppData.chipData_[ (int)dst[ L.OFS_ID ] ].AddExp( exp );
		//経験値の分のお金をもらえる
		AddMakeExp( CONTEST_END_FRAME , (int)(dst[ L.OFS_Y ]+dst[ L.OFS_H ])-10 , exp );

		// The chip is queued for recalculation on every merge, whether or not it levelled up.
		GameForm.ReservReCulcChip( (int)dst[ L.OFS_ID ] );

		//lvが上がりステータスが変わる
		if( flag==true ){
			srcChip = main.AppData.chipData_[ (int)dst[ L.OFS_ID ] ];
			makeUpSport += srcChip.GetParamSport_() - chipSport;
			makeUpNature += srcChip.GetParamNature_() - chipNature;
			makeUpFun += srcChip.GetParamFun_() - chipFun;
			makeUpComfort += srcChip.GetParamComfort_() - chipComfort;
			dst[ L.OFS_FORM ] = SubForm.TYPE_INVITE;
			showLvupStatus_ = SubForm.SHOW_LVUP_STATUS_FRAME;
		}
	}

	// The state is set for every merge, whatever the kind or status of dst.
	dst[ L.OFS_STATE ] = SubForm.TYPE_DIALOG_LOCK;
}

//構成素材のステータスと報酬を描画
public void DrawUpGouseiParam( Graphics g , int orderId ){
	// Draws the record's stat tallies as stacked icon rows above its position, each row fading out
	// through its own wait counter.
	float[] obj = makeUseObject_.ElementAt( orderId );

	int tx = (int)obj[ L.OFS_X ];
	int ty = (int)obj[ L.OFS_Y ];
	int orgTy = ty;
	int orgTx = tx;

	int wx = tx+16;
	int wy = ty+3;

	int uu = tx+22;
	int vv = ty+2;

	int cnt = 0;

	// Runs from SP (4) down to SPORT (0), and each shown row moves up 11 pixels; if only FUN and
	// SPORT are nonzero, FUN is drawn at offset 0 and SPORT at -11.
	for( int i=4 ; i>=0  ; i-- ){
		int orderId2 = 0;
		int orderId3 = 0;
		int orderId4 = i;
		int num = 0;

		switch( i ){
		case 0:
			orderId2 = L.OFS_GOUSEI_SPORT;
			orderId3 = L.OFS_GOUSEI_SPORT_WAIT;
			num = (int)obj[ L.OFS_GOUSEI_SPORT ];
			break;
		case 1:
			orderId2 = L.OFS_GOUSEI_NATURE;
			orderId3 = L.OFS_GOUSEI_NATURE_WAIT;
			num = (int)obj[ L.OFS_GOUSEI_NATURE ];
			break;
		case 2:
			orderId2 = L.OFS_GOUSEI_FUN;
			orderId3 = L.OFS_GOUSEI_FUN_WAIT;
			num = (int)obj[ L.OFS_GOUSEI_FUN ];
			break;
		case 3:
			orderId2 = L.OFS_GOUSEI_COMFORT;
			orderId3 = L.OFS_GOUSEI_COMFORT_WAIT;
			num = (int)obj[ L.OFS_GOUSEI_COMFORT ];
			break;
		case 4:
			orderId2 = L.OFS_GOUSEI_SP;
			orderId3 = L.OFS_GOUSEI_SP_WAIT;
			num = (int)obj[ L.OFS_GOUSEI_SP ];
			break;
		}

		const int fontHeight = 11;

		// A row shows only while its tally and its wait counter are both positive, and the counter
		// drops by one each call, so it stays for as many draws as the counter held.
		if( num>0 && obj[ orderId3 ]>0 ){
			int add_y = -cnt*fontHeight;

			obj[ orderId3 ]--;
			// An invalid record has its counter and tally zeroed, so each row is drawn this one
			// last time and then no longer appears.
			if( obj[ orderId3 ]<0 || obj[ L.OFS_INVALID ]>0 ){
				obj[ orderId3 ] = 0;
				obj[ orderId2 ] = 0;
			}

			// orderId4 picks the icon frame for the stat, matching the index of the switch.
			apdat_.resCom_.DrawSeb( g , orgTx , orgTy + add_y , TYPE_DEVELOP_MENU , orderId4 );
			apdat_.resCom_.DrawSeb( g , wx , wy + add_y , TYPE_ACT_MENU );
			apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , num , uu , vv + add_y );
			cnt++;
		}
	}
}

//他のモジュール・アイテムとの判定
public bool CheckAtari( float[] order , int orderId ){
	bool flag = false;

	int sx = (int)order[ L.OFS_X ];
	int sy = (int)order[ L.OFS_Y ];
	int sw = (int)order[ L.OFS_W ];
	int sh = (int)order[ L.OFS_H ];

	// Records with OFS_KIND -1 are reserved for erase and never collide.
	float[] dst = makeUseObject_.ElementAt( orderId );
	//消去予約分を判定除去
	if( dst[ L.OFS_KIND ]==-1 ){
		return false;
	}

	int dx = (int)dst[ L.OFS_X ];
	int dy = (int)dst[ L.OFS_Y ];
	int dw = (int)dst[ L.OFS_W ];
	int dh = (int)dst[ L.OFS_H ];

	// Inclusive box overlap, so boxes that only share an edge count as a hit: s at x 0 with w 10
	// and d at x 10 gives 10 <= 10.
	if( sx <= dx+dw &&  dx <= sx+sw &&  sy <= dy+dh &&  dy <= sy+sh ){
		return true;
	}

	return false;
}

//モジュール・アイテムをタッチする
public void TouchMakeObject( int orderId ){
	float[] inf = makeUseObject_.ElementAt( orderId );
	// Marks the record as touched, stops its motion by zeroing the add velocities, and sets
	// OFS_DENY.
	inf[ L.OFS_TOUCH ]=1;
	inf[ L.OFS_ADD_X ]=0;
	inf[ L.OFS_ADD_Y ]=0;
	inf[ L.OFS_DENY ]=1;
}

//タッチされモジュール・アイテムを検索
public float[] GetTouchMakeObject(){
	// Returns the first touched record in list order, or null when none is touched.
	for( int i=0 ; i<makeUseObject_.Size() ; i++ ){
		if( makeUseObject_.ElementAt( i )[ L.OFS_TOUCH ]==1 ){
			return makeUseObject_.ElementAt( i );
		}
	}
	return null;
}

//モジュール・アイテムを消去予約
public void SetEraseObject( int orderId ){
	float[] obj = makeUseObject_.ElementAt( orderId );
	// Only marks the record; it stays in the list and keeps its index.
	obj[ L.OFS_INVALID ]=1;
	obj[ L.OFS_STATUS ]=0;
}

//リサイズ
public void Resize( int orderId ){
	//位置補正
	float[] obj = makeUseObject_.ElementAt( orderId );
	int id = (int)obj[ L.OFS_ID ];
	float mirrorW;
	float org_w;
	float org_h;

	org_w = obj[ L.OFS_W ];

	// Blocks and items take image size times OFS_MAG, chips take the plain image size, and any
	// other kind keeps its size.
	switch( (int)obj[ L.OFS_KIND ] ){
	case Layout.KIND_BLOCK:
		//使用ブロック
		resizeBlock_ = new Block( id );
		resizeBlock_.SetImageSize();
		//倍率変更
		obj[ L.OFS_W ] = resizeBlock_.image_w * obj[ L.OFS_MAG ];
		obj[ L.OFS_H ] = resizeBlock_.image_h * obj[ L.OFS_MAG ];
		break;
	case Layout.KIND_ITEM:
		//使用アイテム
		Item item = new Item( id , 0,0,0 );//引数は仮
		item.SetImageSize();
		//倍率変更
		obj[ L.OFS_W ] = item.image_w * obj[ L.OFS_MAG ];
		obj[ L.OFS_H ] = item.image_h * obj[ L.OFS_MAG ];
		break;
	case Layout.KIND_CHIP:
		//使用アイテム・チップ
		resizeChip_ = new Chip( id , 0,0);
		obj[ L.OFS_W ] = resizeChip_.image_w;
		obj[ L.OFS_H ] = resizeChip_.image_h;
		break;
	}
}
//*************************
//*素材
//*************************
//素材を移動する
public void MoveTouchObject( float add_x , float add_y ){
	// Only the first touched record moves, the same one GetTouchMakeObject returns.
	for( int i=0 ; i<makeUseObject_.Size() ; i++ ){
		float[] inf = makeUseObject_.ElementAt( i );
		if( inf[ L.OFS_TOUCH ]==1 ){
			inf[ L.OFS_X ]+=add_x;
			inf[ L.OFS_Y ]+=add_y;
			break;
		}
	}
}
//モジュール・アイテムを壊したことによる素材発生
public void BurstMakeUseObject( int orderId ){
	float[] item = makeUseObject_.ElementAt( orderId );

	// A kind 1 record gets a random sideways and upward velocity before it is removed; the local
	// array is still used below for the effect position.
	if( item[ L.OFS_KIND ]==1 ){
		item[ L.OFS_ADD_X ]=(main.AppData.Random( 50 )-25)/10f;
		item[ L.OFS_ADD_Y ]=-(main.AppData.Random( 40 )+30)/10f;
	}
	BurstObject( orderId );

	// The same index is removed from all three parallel lists so they stay aligned; every later
	// index shifts down by one.
	makeUseObject_.RemoveElementAt( orderId );
	makeUseHistoryKindList_.RemoveElementAt( orderId );
	makeUseHistoryTypeList_.RemoveElementAt( orderId );

	// Effect position: horizontal centre minus 27 and bottom minus 42, so x 100 with w 40 gives ex
	// 93, and y 50 with h 60 gives ey 68.
	int ex = (int)(item[L.OFS_X] + item[L.OFS_W]/2)-27;
	int ey = (int)(item[L.OFS_Y] + item[L.OFS_H]-42);
	AddMakeEffect( Layout.EFFECT_KIND_BURST_OK , ex , ey , 0 , 0 );
}

//素材をタッチする
public bool CheckTouchObject( int orderId ){
	// Tells whether the record at orderId has its touch flag set.
	float[] inf = makeUseObject_.ElementAt( orderId );
	if( inf[ L.OFS_TOUCH ]==1 ){
		return true;
	}
	return false;
}

//タッチされた素材が存在するか
public bool ExistTouchObject(){
	for( int i=0 ; i<makeUseObject_.Size() ; i++ ){
		float[] inf = makeUseObject_.ElementAt( i );
		if( inf[ L.OFS_TOUCH ]==1 ){
			return true;
		}
	}
	return false;
}

//素材のタッチ状態初期
public void InitTouchObject(){
	// Clears the touch flag on every record without changing velocities or OFS_DENY.
	for( int i=0 ; i<makeUseObject_.Size() ; i++ ){
		float[] inf = makeUseObject_.ElementAt( i );
		inf[ L.OFS_TOUCH ]=0;
	}
}

//背景を黒く
public void DrawAllBackBlack(Graphics g){
	// The origin is saved and set to 0,0 so the fill covers the whole game area, then restored so
	// callers keep their translation.
	int org_x=g.GetOriginX();
	int org_y=g.GetOriginY();
	g.SetOrigin(0,0);
	// The constant TYPE_DIALOG_LOCK is used as the blend alpha for the black overlay.
	int alpha = SubForm.TYPE_DIALOG_LOCK;
	g.SetRenderMode(1,255-alpha,alpha);
	g.SetColor(0,0,0);
	g.FillRect(0,0,view_.GetGameWidth(),view_.GetGameHeight() );
	g.SetRenderMode();
	g.SetOrigin(org_x,org_y);
}
//*************************
//*素材管理
//*************************
//素材データの初期化
public void InitMateData( int orderId ){
	makeUseObject_.RemoveElementAt( orderId );
}
//素材データ全初期化
public void InitMateDataAll(){
	// Removes from the end so earlier indexes do not shift while the loop runs.
	for( int i=makeUseObject_.Size()-1 ; i>=0 ; i-- ){
		InitMateData( i );
	}
}
//素材致データを得る
public int GetMateDataAmount( int orderId ){
	// The amount is the number of history entries recorded for the record, not a stat value.
	int amount = makeUseHistoryKindList_.ElementAt( orderId ).Size();
	return amount;
}
//素材データを追加
public void AddMateData( int orderId , int orderId2 ){
	float[] dst = makeUseObject_.ElementAt( orderId );

	// Appends every type and kind history entry of orderId2 onto orderId's lists; the source lists
	// are left as they are.
	java.util.Vector srcType = (java.util.Vector)makeUseHistoryTypeList_.ElementAt( orderId2 );
	java.util.Vector srcKind = (java.util.Vector)makeUseHistoryKindList_.ElementAt( orderId2 );

	for( int j=0 ; j<srcKind.Size() ; j++ ){
		makeUseHistoryTypeList_.ElementAt( orderId ).AddElement( 
			(int)srcType.ElementAt( j )
		);
		makeUseHistoryKindList_.ElementAt( orderId ).AddElement( 
			(int)srcKind.ElementAt( j )
		);
	}
}

//*************************
//*素材アニメーション
//*************************
//素材アニメーション初期化
public void InitMakeEffect( int orderId ){
	// A slot is free when its EFFECT_OFS_KIND is -1, so all 54 floats are reset to -1.
	for( int i=0 ; i<54 ; i++ ){
		makeUseEffect_[ orderId ][ i ] = -1;
	}
}
//素材アニメーション全初期化
public void InitMakeEffectAll(){
	// Clears all 50 effect slots.
	for( int i=0 ; i< 50 ; i++ ){
		InitMakeEffect( i );
	}
}

//素材アニメーションを追加
public void AddMakeEffect( int effKind , float x , float y , int type , int kind , float vx , float vy ){
	// Takes the first free slot; when all 50 are busy the effect is dropped without notice.
	for( int i=0 ; i< 50 ; i++ ){
		if( makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ]==-1 ){
			//種類
			makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ] = effKind;
			//座標
			makeUseEffect_[ i ][ L.EFFECT_OFS_X ] = x;
			makeUseEffect_[ i ][ L.EFFECT_OFS_Y ] = y;
			//速度
			makeUseEffect_[ i ][ L.EFFECT_OFS_VX ] = vx;
			makeUseEffect_[ i ][ L.EFFECT_OFS_VY ] = vy;
			//カウンタ
			makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ] = 1;
			//エフェクト抽出ID
			makeUseEffect_[ i ][ L.EFFECT_OFS_RESTYPE ] = type;
			makeUseEffect_[ i ][ L.EFFECT_OFS_RESKIND ] = kind;
			break;
		}
	}
}
/// <summary>
/// Short form with a slow upward drift of 0.2 per frame and no sideways motion.
/// </summary>
public void AddMakeEffect( int effKind , float x , float y , int type , int kind ){
	AddMakeEffect( effKind , x , y , type , kind , 0f, -0.2f );
}
//素材アニメーションを描画
public void DrawMakeEffect( Graphics g ){
	for( int i=0 ; i< 50 ; i++ ){
		if( makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ]!=-1 ){
			int x = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_X ];
			int y = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_Y ];
			int effKind = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ];
			int resKind = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_RESKIND ];
			int resType = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_RESTYPE ];

			if( effKind==Layout.EFFECT_KIND_COUN ){
				//サインが光る
				int scale = 0;
				// COUN fade: alpha stays 0 until count 20, then rises 16 per frame up to 255;
				// count 25 gives 80.
				if( makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]<20 ){
					scale = 0;
				}else{
					scale = (int)(makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]-20)*16;
				}
				if( scale>255 ){
					scale = 255;
				}

				g.SetRenderMode( 1 , 255-scale , scale );
				apdat_.resGame_.DrawSeb( g , x , y , 40 );
				g.SetRenderMode();
			}else if( effKind==Layout.EFFECT_KIND_MATE_BLOCK ){
				//素材の出現演出
				int alpha = 0;
				// MATE_BLOCK fades in at 10 per frame, full at count 26, while mag2 grows from 2
				// by count/25; count 50 gives mag 2 and mag2 4.
				alpha = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]*10;
				if( alpha>255 ){
					alpha = 255;
				}

				float c = makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ];
				float mag = c/100*4;

				g.SetRenderMode( 1 , 255-alpha , alpha );
				float mag2 = 2+mag;
				int offsetX = (int)(16*mag/2);
				int offsetY = (int)(13*mag/2);
// The offsets end up as zero, so the image is anchored at x, y.
offsetX=0;
offsetY=0;
				int id = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_RESKIND ];
				// resType 0 draws a block image 34 pixels lower, resType 2 draws a chip image; any
				// other type draws nothing.
				switch( resType ){
				case 0:
					DrawScaledTransImage( g , apdat_.resBlock_ , main.AppData.blockData_[ id ].GetSebId() , 0 , x-offsetX, y-offsetY+34, mag2 , alpha  );
					break;
				case 2:
					DrawScaledTransImage( g , apdat_.resChipOrg_ , main.AppData.chipData_[ id ].GetSebId() , 0 , x-offsetX, y-offsetY    , mag2 , alpha  );
					break;

				}
				g.SetRenderMode();
			}else if(	effKind==Layout.EFFECT_KIND_SYOUDAKU_END || 
						effKind==Layout.EFFECT_KIND_SYOUDAKU_BAD || 
						effKind==Layout.EFFECT_KIND_SYOUDAKU_GOOD || 
						effKind==Layout.EFFECT_KIND_SYOUDAKU_VGOOD || 
						effKind==Layout.EFFECT_KIND_SYOUDAKU_EXCELLENT){
				//承諾の評価
				int cnt = 0;
				// Maps each rating kind to a frame from 0 to 4 of the TYPE_DEVELOP_MENU image.
				switch( effKind ){
				case Layout.EFFECT_KIND_SYOUDAKU_BAD:
					cnt = 0;
					break;
				case Layout.EFFECT_KIND_SYOUDAKU_GOOD:
					cnt = 1;
					break;
				case Layout.EFFECT_KIND_SYOUDAKU_VGOOD:
					cnt = 2;
					break;
				case Layout.EFFECT_KIND_SYOUDAKU_EXCELLENT:
					cnt = 3;
					break;
				case Layout.EFFECT_KIND_SYOUDAKU_END:
					cnt = 4;
					break;
				}
				apdat_.resCom_.DrawSeb( g , x , y , TYPE_DEVELOP_MENU , cnt );

				// For rating effects, the RESTYPE slot holds the money amount drawn beside the
				// icon.
				int money = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_RESTYPE ];
				apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , money , x+20 , y+2 );
			}else if(	effKind==Layout.EFFECT_KIND_BURST_OK ){
				int scale = 0;
				// Fades in at 10 per frame, and the animation frame advances every 3 counts:
				// counts 1 to 3 give frame 0, counts 10 to 12 give frame 3.
				scale = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]*10;
				if( scale>255 ){
					scale = 255;
				}

				g.SetRenderMode( 1 , 255-scale , scale );
				int amari = 0;
				amari = ( (int)makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]-1 ) /3;
				apdat_.resEffect_.DrawSeb( g , x , y , 11 , amari );
				g.SetRenderMode();				
			}
		}
	}
}
//素材アニメーションの更新
public void UpDateMakeEffect(){
	for( int i=0 ; i< 50 ; i++ ){
		if( makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ]!=-1 ){
			// Every live slot ages by one per call, which sets the lifetimes checked below.
			makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]++;

			int effKind = (int)makeUseEffect_[ i ][ L.EFFECT_OFS_KIND ];
			if( effKind==Layout.EFFECT_KIND_COUN ){
				// Only COUN and BURST_OK effects move; MATE_BLOCK stays where it was placed.
				makeUseEffect_[ i][ L.EFFECT_OFS_X ]+=makeUseEffect_[ i][ L.EFFECT_OFS_VX ];
				makeUseEffect_[ i][ L.EFFECT_OFS_Y ]+=makeUseEffect_[ i][ L.EFFECT_OFS_VY ];


				// Lifetimes: COUN and the ratings end after count 32, MATE_BLOCK after 60,
				// BURST_OK after 12.
				if( makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]>32 ){
					InitMakeEffect( i );
				}
			}else if( effKind==Layout.EFFECT_KIND_MATE_BLOCK ){
				if( makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]>60 ){
					InitMakeEffect( i );
				}
			}
			//スコア、金も時間で消去
			if( effKind==Layout.EFFECT_KIND_SYOUDAKU_END
			 || effKind==Layout.EFFECT_KIND_SYOUDAKU_BAD 
			 || effKind==Layout.EFFECT_KIND_SYOUDAKU_GOOD 
			 || effKind==Layout.EFFECT_KIND_SYOUDAKU_VGOOD 
			 || effKind==Layout.EFFECT_KIND_SYOUDAKU_EXCELLENT ){
				if( makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]>32 ){
					InitMakeEffect( i );
				}
			}
			if( effKind==Layout.EFFECT_KIND_BURST_OK ){
				// BURST_OK replaces its vertical speed each frame with a new random upward value,
				// so the velocity given at creation only keeps its horizontal part.
				makeUseEffect_[ i ][ L.EFFECT_OFS_VY ] = -( 2+main.AppData.Random( 2 ) );
				makeUseEffect_[ i][ L.EFFECT_OFS_X ]+=makeUseEffect_[ i][ L.EFFECT_OFS_VX ];
				makeUseEffect_[ i][ L.EFFECT_OFS_Y ]+=makeUseEffect_[ i][ L.EFFECT_OFS_VY ];
				if( makeUseEffect_[ i ][ L.EFFECT_OFS_COUNT ]>12 ){
					InitMakeEffect( i );
				}
			}
		}
	}
}
//*************************
//*構成
//*************************

//***素材⇒モジュール/アイテム***
//構成ステータスの描画
public void DrawGouseiParam( Graphics g , int orderId ){
	float[] obj = makeUseObject_.ElementAt( orderId );

	int tx = (int)obj[ L.OFS_X ];
	// The stat panel is drawn 78 pixels above the record, with five rows 13 pixels apart.
	int ty = (int)obj[ L.OFS_Y ]-78;


	apdat_.resGame_.DrawSeb( g , tx-8 , ty , 45 , 4 );

	int sum1 = (int)obj[ L.OFS_SPORT ];
	int sum2 = (int)obj[ L.OFS_NATURE ];
	int sum3 = (int)obj[ L.OFS_FUN ];
	int sum4 = (int)obj[ L.OFS_COMFORT ];
	int sum5 = (int)obj[ L.OFS_SP ];

	const int fontHeight = 13;

	// Each row shows a stat truncated to int, passing 4 as the last argument to DrawNumImage.
	apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , sum1 , tx+39 , ty+7+fontHeight*0,4 );
	apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , sum2 , tx+39 , ty+7+fontHeight*1,4 );
	apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , sum3 , tx+39 , ty+7+fontHeight*2,4 );
	apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , sum4 , tx+39 , ty+7+fontHeight*3,4 );
	apdat_.DrawNumImage( g , Layout.FONT_COMPOSITION , sum5 , tx+39 , ty+7+fontHeight*4,4 );

	for( int i=0 ; i<5 ; i++ ){
		int add_y = ty+4+fontHeight*i;
		apdat_.resCom_.DrawSeb( g , tx-6 , add_y , TYPE_ITEM_LIST , i );
	}
}
//***材料生成***
//汎用的な材料をいくつか生成
public void AppearBonusItem(){
	int[] go = new int[ 54 ];
}
//*************************
//*操作UI
//*************************
//操作しているタブを描画
public void DrawBottomCommand(Graphics g){
	g.SetColor( 255,0,0 );
	int intervalX = 60;
	// Four red labels spaced 60 pixels apart at x 10, 70, 130 and 190, on row 240.
	g.DrawString( "施設ポン" , 10+intervalX*0 , 240 );
	g.DrawString( "分解爆弾" , 10+intervalX*1 , 240 );
	g.DrawString( "--------" , 10+intervalX*2 , 240 );
	g.DrawString( "全部GET " , 10+intervalX*3 , 240 );
}
//*************************
//*ショートカットボタン
//*************************
//全て分解を行う
public void BreakAllObject(){
	// Runs from the end so removals do not shift indexes still to be visited; kind 1 records stay
	// and get a random velocity, all others burst and are removed.
	for( int i=makeUseObject_.Size()-1 ; i>=0 ; i-- ){
		if( makeUseObject_.ElementAt( i )[ L.OFS_KIND ]==1 ){
			makeUseObject_.ElementAt( i )[ L.OFS_ADD_X ]=(main.AppData.Random( 50 )-25)/10f;
			makeUseObject_.ElementAt( i )[ L.OFS_ADD_Y ]=-(main.AppData.Random( 40 )+30)/10f;
		}else{
			BurstObject( i );
			makeUseObject_.RemoveElementAt( i );
		}
	}
	// After removals, the first remaining record is resized if any are left.
	if( makeUseObject_.Size()>0 ){
		Resize( 0 );
	}
}
//全てを収集
public void GetAllObject(){
	// waitKaisyuu_ is a cooldown that blocks repeated calls; it is set to 20 only when at least
	// one record exists.
	if( waitKaisyuu_>0 ){
		return;
	}

	// Every record is added to the holdings and then marked for erase, so each stays in the list
	// until removed elsewhere.
	for( int i=makeUseObject_.Size()-1 ; i>=0 ; i-- ){
		CollectObject( i );
		SetEraseObject( i );
		waitKaisyuu_ = 20;
	}
}

//指定した素材を収集
public void CollectObject( int orderId ){
	float[] obj = makeUseObject_.ElementAt( orderId );

	// Adds one unit of the record's id to the holding that matches its kind; other kinds add
	// nothing.
	if( obj[ L.OFS_KIND ]==Layout.KIND_BLOCK ){
		GameForm.AddHaveBlock( (int)obj[ L.OFS_ID ] );
	}else if( obj[ L.OFS_KIND ]==Layout.KIND_CHIP ){
		GameForm.AddHaveChip( (int)obj[ L.OFS_ID ] );
	}else if( obj[ L.OFS_KIND ]==Layout.KIND_ITEM ){
		GameForm.AddHaveItem( (int)obj[ L.OFS_ID ] );
	}
}


//***承諾***
//爆発して素材出現
public void GenerateBonusObjectSingle( int type , int pos ){
	object bonusObj= null;
	if( type==L.KIND_MATERIAL_BLOCK ){
		// The bonus material is always block id 9 or item id 0, with its image size set before
		// use.
		int id = 9;
		Block blk = new Block( id );
		blk.SetImageSize();
		bonusObj = blk;
	}else if( type==L.KIND_MATERIAL_ITEM ){
		int id = 0;
		Item item = new Item( id , 0 , 0 , 0 );
		item.SetImageSize();
		bonusObj = item;
	}

	float vx = 0;
	float vy = 0;
	int x = -10;

	//左右どちらかの画面外につくる
	int y = 0;
	// shoot_y is reset and the spawn height is 0.
	shoot_y = 0;

	// pos 0 spawns at x 250 moving left, pos 1 at x -10 moving right, both at the same random
	// speed with a small random downward drift; any other pos spawns at x -10 without velocity.
	if( pos==0 ){
		x = 250;
		vx = -(main.AppData.Random( 20 )+40)/10f;
		vy = main.AppData.Random( 8 )/10f;
	}else if( pos==1 ){
		x = -10;
		vx = (main.AppData.Random( 20 )+40)/10f;
		vy = main.AppData.Random( 8 )/10f;
	}


	//データ反映
	if( type==L.KIND_MATERIAL_BLOCK  ){
		//今出てきたブロックを収集予定のものに追加
		AddMakeUseObject( (Block)bonusObj , Layout.KIND_BLOCK , x , y, vx, vy );
	}else if( type==L.KIND_MATERIAL_ITEM  ){
		//今出てきたアイテムを収集予定のものに追加
		AddMakeUseObject( (Item)bonusObj , Layout.KIND_ITEM , x , y, vx, vy  );
	}
	// The new record is taken as the last one in the list; setting OFS_MAG to 2 and calling Resize
	// doubles its drawn size.
	int index = makeUseObject_.Size()-1;
	makeUseObject_.ElementAt( index )[ L.OFS_MAG ] = 2f;
	Resize( index );
}

//指定した数の汎用素材生成
public void GenerateBonusObject( int type , int amount ){
	// Each count spawns two materials, one from each side.
	for( int cnt=0 ; cnt<amount ; cnt++ ){
		GenerateBonusObjectSingle( type , 1 );
		GenerateBonusObjectSingle( type , 0 );
	}
}
//デフォルトブロック生成
public void GenerateBonusObject( int amount ){
	// Shortcut that spawns block materials.
	GenerateBonusObject( L.KIND_MATERIAL_BLOCK , amount );
}
//***提供***
//UpSf+1 UpSp+1等を描画
public void DrawGouseiLvUpFont( Graphics g ){
	// A frame value of 0 means the banner is off; positive values count up each draw, and after 30
	// it resets to 0 but is still drawn on that frame.
	if( AppData.gouseiLvUpFrame_==0 ){
		return;
	}
	if( AppData.gouseiLvUpFrame_>0 ){
		AppData.gouseiLvUpFrame_++;
	}
	if( AppData.gouseiLvUpFrame_>30 ){
		AppData.gouseiLvUpFrame_=0;
	}
	AppData.GetInstance().resCom_.DrawSeb( g , 0 , 20, TYPE_INVITE );
}
//カード中の構成ステータスを描画
public void DrawGouseiState( Graphics g , int orderId , int x , int y ){
}
//素材数に応じたレアリティ倍率
public float GetGouseiStateMag( int orderId ){
	// Every branch yields 1f, so the result is 1 for any material count.
	int num = GetMateDataAmount( orderId );
	float mag = 0;

	if( num<5 ){
		mag = 1f;
	}else if( num<10 ){
		mag = 1f;
	}else{
		mag = 1f;
	}
	return mag;
}

//構成素材のどちらがどう減るかをからませたレアリティ倍率
public float CulcGouseiMag( int orderId_1 , int orderId_2 ){
	float mag1 = GetGouseiStateMag( orderId_1 );
	float mag2 = GetGouseiStateMag( orderId_2 );
	//低い方をとる
	float result = mag1;
	if( mag2<result ){
		result = mag2;
	}
	//ガチャガチャ音をだす
	if( main.AppData.Random(2)==1 ){
		apdat_.PlaySe( 17 );

	}else{
		apdat_.PlaySe( 18 );

	}
	return result;
}

//進化できるか事前チェック
public bool PreCheckEvolve( int orderId , float x , float y ){
	// Needs a touched record; without one no evolve is possible.
	float[] obj = GetTouchMakeObject();

	if( obj==null ){
		return false;
	}
	// A touched record still exactly at x, y has not been moved, so it is not treated as an evolve
	// attempt.
	if( obj[ L.OFS_X ]==x && obj[ L.OFS_Y ]==y ){
		return false;
	}
	if( CheckOnlyEvolve( orderId , GetTouchMakeObject() ) ){
		return true;
	}
	return false;
}
//コンテスト時素材を落下
public void DropObject(){
	if( waitKaisyuu_>0 ){
		return;
	}

	// Drops the selected material centred on x 151 by tab: 4 is a block, 6 an item, 0 to 3 a chip;
	// each SubHave call gates the drop.
	int tx = 151;
	if( GameForm.tabChipSelect_==4 ){
		if( GameForm.SubHaveBlock( select_ ) ){
			Block make = new Block();
			make.SetKind( select_ );
			make.SetImageSize();
			int w = make.image_w;
			make.x_ = tx-w/2;
			shoot_x = (int)make.x_;

			AddMakeUseObject( make );
		}
	}else if( GameForm.tabChipSelect_==6 ){
		if( GameForm.SubHaveItem( select_ ) ){
			data.Item make = new data.Item( select_ , 0,0,0 );
			make.SetImageSize();
			// Item width is doubled for centring, so image_w 20 gives x 151 - 20 = 131.
			int w = make.image_w*2;
			make.x_ = tx-w/2;
			shoot_x = (int)make.x_;

			AddMakeUseObject( make , Layout.KIND_ITEM );
		}
	}else if( GameForm.tabChipSelect_<=3 ){
		if( GameForm.SubHaveChip( select_ ) ){
			data.Chip make = new data.Chip( select_ , 0,0);
			int w = data.Chip.GetChipImgWidth( make.kind_ );
			make.x_ = tx-w/2;
			shoot_x = (int)make.x_;

			AddMakeUseObject( make );
		}
	}
	// Incremented on every call that passes the cooldown, including calls where nothing was
	// dropped.
	showMakeFirstInfo_++;
}

//ハイスコア体系組み合わせ出力
public static int[][] GetBubbleSort( int[] a, int[] b ) {
	// Returns copies in a 2 by n array; a and b themselves are also reordered in place, and b must
	// be at least as long as a.
	int[][] ret = java.util.JTool.MakeArray<int[][]>(new int[]{
		2 , a.Length
	});
	for( int i=0 ; i<a.Length ; i++  ){
		// Descending bubble sort on a that swaps b in step: a {1,3,2} with b {10,30,20} becomes
		// {3,2,1} and {30,20,10}.
		for( int j=a.Length-1 ; j>i ; j-- ){
			if( a[ j ]>a[ j-1 ] ){
				int t = a[ j ];
				a[ j ] = a[ j-1 ];
				a[ j-1 ] = t;

				t = b[ j ];
				b[ j ] = b[ j-1 ];
				b[ j-1 ] = t;
			}
		}
	}
	for( int i=0 ; i<a.Length ; i++  ){
		ret[ 0 ][ i ] = a[ i ];
		ret[ 1 ][ i ] = b[ i ];
	}
	return ret;
}

//現在の素材群から作れるチップを計算
public int[] GetCulcCanMakeChip( int[] paramSum ){
	// Unused entries stay -1, so callers read ids until the first -1.
	int[] retList = new int[ data.Chip.KIND_CHIP_ALL ];
	for( int i=0 ; i<retList.Length ; i++ ){
		retList[ i ] = -1;
	}

	// A chip qualifies when each of the five sums reaches its goal and rare_ is not negative;
	// qualifying ids are packed at the front in ascending order.
	for( int i=0 ; i<data.Chip.KIND_CHIP_ALL ; i++  ){
		 data.Chip obj = main.AppData.chipData_[ i ];
		 int[] goal = obj.GetGouseiParam();
		 bool flag = true;
		 if( paramSum[ 0 ]<goal[ 0 ] ){
			flag = false;
		 }
		 if( paramSum[ 1 ]<goal[ 1 ] ){
			flag = false;
		 }
		 if( paramSum[ 2 ]<goal[ 2 ] ){
			flag = false;
		 }
		 if( paramSum[ 3 ]<goal[ 3 ] ){
			flag = false;
		 }
		 if( paramSum[ 4 ]<goal[ 4 ] ){
			flag = false;
		 }
		 if( obj.rare_<0 ){
			flag = false;
		 }
		 if( flag ){
		 	for( int j=0 ; j<retList.Length ; j++ ){
			 	if( retList[ j ]==-1 ){
			 		retList[ j ] = i;
					break;
			 	}
		 	}
		 }
	}
	return retList;
}

//指定した-1でない素材の合計構成ステータス
public int[] GetCulcGouseiParam( int[] paramOrderId ){
	int[] result = new int[ 5 ];

	// Entries of -1 and invalid records are skipped, and each stat is truncated to int before it
	// is added.
	for( int i=0 ; i<paramOrderId.Length ; i++ ){
		int orderId = paramOrderId[ i ];
		if( orderId==-1 ){
			continue;
		}
		float[] obj = makeUseObject_.ElementAt( orderId );
		if( obj[ L.OFS_INVALID ]>0 ){
			continue;
		}
		result[ 0 ]+=(int)obj[ L.OFS_SPORT ];
		result[ 1 ]+=(int)obj[ L.OFS_NATURE ];
		result[ 2 ]+=(int)obj[ L.OFS_FUN ];
		result[ 3 ]+=(int)obj[ L.OFS_COMFORT ];
		result[ 4 ]+=(int)obj[ L.OFS_SP ];
	}
	return result;
}
//必要なチップの素材の数を取得
public int[] GetNeedChipGouseiParam(){
	int[] result = new int[ 5 ];
	// Every stat needs a fixed 100.
	result[ 0 ] = 100;
	result[ 1 ] = 100;
	result[ 2 ] = 100;
	result[ 3 ] = 100;
	result[ 4 ] = 100;
	return result;
}

//ステータス合計が最大の素材を取得
public int GetHighestParamSumOrderId( int[] omitList ){
	int orderId = -1;
	int maxValue = -1;

	bool flag = false;

	// Omitted indexes are skipped, ties keep the lower index, and -1 is returned when nothing
	// qualifies; with maxValue starting at -1, a record with a negative sum is never picked.
	for( int i=0 ; i<makeUseObject_.Size() ; i++ ){
		for( int j=0 ; j < omitList.Length ; j++  ){
			if( omitList[ j ]==i ){
				flag = true;
				break;
			}
		}
		if( flag ){
			flag = false;
			continue;
		}

		float[] obj = makeUseObject_.ElementAt( i );
		int paramSum = 0;
		paramSum += (int)obj[ L.OFS_SPORT ];
		paramSum += (int)obj[ L.OFS_NATURE ];
		paramSum += (int)obj[ L.OFS_FUN ];
		paramSum += (int)obj[ L.OFS_COMFORT ];
		paramSum += (int)obj[ L.OFS_SP ];
		if( paramSum>maxValue ){
			maxValue = paramSum;
			orderId = i;
		}
	}
	return orderId;
}

//コンテストで選択しているものをすべて構成に入れて何が作れるかチェック用
public int[] CulcNowUseGouseiOrder(){
	// Lists every current index 0 to n-1, which suits GetCulcGouseiParam.
	int[] temp = new int[ makeUseObject_.Size() ];
	for( int i=0 ; i<temp.Length ; i++ ){
		temp[ i ] = i;
	}
	return temp;
}

/// <summary>
/// Static; only positive sums are packed in order, and at most the first two are drawn: sums
/// {0,5,0,7,9} give temp {5,7,9} and draw stats 1 and 3.
/// </summary>
public static void DrawSelectGouseiParam( Graphics g , int[] gouseiParam , int tx , int ty ){
	int sum1 = gouseiParam[ 0 ];
	int sum2 = gouseiParam[ 1 ];
	int sum3 = gouseiParam[ 2 ];
	int sum4 = gouseiParam[ 3 ];
	int sum5 = gouseiParam[ 4 ];
	int cnt = 0;
	int[] temp = new int[ 5 ];
	int[] temp2 = new int[ 5 ];

	if( sum1>0 ){temp[cnt]=sum1;temp2[cnt]=0;cnt++;}
	if( sum2>0 ){temp[cnt]=sum2;temp2[cnt]=1;cnt++;}
	if( sum3>0 ){temp[cnt]=sum3;temp2[cnt]=2;cnt++;}
	if( sum4>0 ){temp[cnt]=sum4;temp2[cnt]=3;cnt++;}
	if( sum5>0 ){temp[cnt]=sum5;temp2[cnt]=4;cnt++;}

	int cnt2 = 0;
	if( temp[ 0 ]>0 ){cnt2++;}
	if( temp[ 1 ]>0 ){cnt2++;}
	// One entry is drawn centred on ty+41; two entries are split 10 pixels apart, above and below.
	if( cnt2==1 ){
			int org = temp2[ 0 ];
			main.AppData.GetInstance().resCom_.DrawSeb( g , tx+6 , ty+40+1 , TYPE_ITEM_LIST , org );
			main.AppData.GetInstance().DrawNumImage( g , Layout.FONT_COMPOSITION , temp[ 0 ] , tx+35 , ty+42+1 );
	}
	if( cnt2==2 ){
			int org = temp2[ 0 ];
			int add_y = ty+42-5-1;
			main.AppData.GetInstance().resCom_.DrawSeb( g , tx+6 , add_y-1 , TYPE_ITEM_LIST , org );
			main.AppData.GetInstance().DrawNumImage( g , Layout.FONT_COMPOSITION , temp[ 0 ] , tx+35 , add_y+2 );

			org = temp2[ 1 ];
			add_y = ty+42+5+1;
			main.AppData.GetInstance().resCom_.DrawSeb( g , tx+6 , add_y-1 , TYPE_ITEM_LIST , org );
			main.AppData.GetInstance().DrawNumImage( g , Layout.FONT_COMPOSITION , temp[ 1 ] , tx+35 , add_y+2 );
	}
}
public override int GetHashCode() {
	return base.GetHashCode();
}

//合成・分解・応急３窓の感想文登場のチェック
public static int GetCompositionEstimateListAmount(){
	int ret = 0;
	// Counts the filled entries in estList.
	for( int i=0 ; i<estList.Length ; i++  ){
		if( estList[ i ]!=-1 ){
			ret++;
		}
	}
	return ret;
}

//合成・分解・応急　感想リスト作成
public static void CulcCompositionEstimateList(){

	// Rebuilds estList from scratch, filling it from the front.
	for( int i=0 ; i<estList.Length ; i++  ){
		estList[ i ] = -1;
	}

	int cnt = 0;
	for( int i=0 ; i<3 ; i++  ){
		//必要な者
		int[] goal = GetComposition( i );
		bool flag = false;
		// Entries 0, 2 and 4 are item ids, and a negative id is skipped; holding any one of them
		// enables the estimate.
		if( goal[ 0 ]>=0 && GameForm.haveItemAll_[ goal[ 0 ] ]>0 ){
			//１つでも持っているなら感想あり
			flag = true;
		}
		if( goal[ 2 ]>=0 && GameForm.haveItemAll_[ goal[ 2 ] ]>0 ){
			//１つでも持っているなら感想あり
			flag = true;
		}
		if( goal[ 4 ]>=0 && GameForm.haveItemAll_[ goal[ 4 ] ]>0 ){
			//１つでも持っているなら感想あり
			flag = true;
		}

		if( flag ){
			//もう入れているかチェック
			bool flag2 = false;
			// Duplicate check so one id is entered only once.
			for( int j=0 ; j<estList.Length ; j++ ){
				if( estList[ j ]==i ){//感想対象ID
					flag2 = true;
					break;
				}
			}
			if( ! flag2 ){
				estList[ cnt ] = i;//感想対象ID
				cnt++;
			}
		}
	}
}

//感想文の元となるアイテム検索
public static int[] GetComposition( int id ){

	// Ids other than 0 to 2 return whatever retC already held.
	switch( id ){
	case 0:
		retC = SetR( 5, 99,-1,0, -1,0  );
		break;
	case 1:
		retC = SetR( 0,0,-1,0, -1,0  );
		break;
	case 2:
		retC = SetR( 2, 10,-1,5, -1,0  );
		break;
	}
	return retC;
}
/// <summary>
/// Writes into the static tR and returns that same array, so every result shares one buffer.
/// </summary>
public static int[] SetR(int a,int b,int c,int d,int e,int f){
	tR[ 0 ] = a;
	tR[ 1 ] = b;
	tR[ 2 ] = c;
	tR[ 3 ] = d;
	tR[ 4 ] = e;
	tR[ 5 ] = f;
	return tR;
}
//***ショップ***
public void DrawShop(Graphics g){

}
}

}
