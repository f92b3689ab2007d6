/*
 * Manages the 60×60 map grids used to place areas and roads: it previews and flashes areas, builds
 * edge masks, road plans, population and production-id grids, sums area parameters, and spawns or
 * removes animals. Road placement runs in two steps: MakeAfterSetMap lays the dragged line over a
 * copy of roadMap_ in afterSetMap_, and IsSetOkRoad then reads that plan, so the first must run
 * before the second. UpdateAreaHutiMap calls InitAreaHutiMap to snapshot each cell's area kind and
 * depth before building edge masks from them. areaProductIdMap_ links cells into one area, and
 * flashing, CulcAllAreaParam, GetTargetProductIdAreaParam and MakeAnimalToArea all scan the grid
 * for cells that share an id. The grids and lists live in fields shared by these methods.
 */
namespace form
{
	using System;
	using data;
	using java.util;
	using bririlin.unity.ui;
	using main;
	using Assets.Scripts.data;
	
	/// <summary>
	/// ゲームフォーム
	/// </summary>
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// 置きエリアの描画
		/// </summary>
		/// <param name='g'>
		/// グラフィックオブジェクト。
		/// </param>
		/// <param name='camX'>
		/// カメラｘ座標。
		/// </param>
		/// <param name='camY'>
		/// カメラｙ座標。
		/// </param>
		public void DrawSetArea(Graphics g, int camX, int camY)
		{
			// Clears the highlight grid, tests each cell the area would cover, queues a marker for
			// each cell that passes, then chooses the prompt and sets cantSelectCursor_, which
			// blocks confirming.
			int i, j;
			
			// ターゲットブロック矩形を初期化
			if(nowSetArea_ >= 0 || CheckNowReplaceArea()){
				// targetBlockRectTemp_ is wiped whenever a set or replace mode is active, so
				// highlights from an earlier cursor position do not remain, even when the method
				// returns at the checks below.
				for(i=0; i<60; i++){
					for(j=0; j<60; j++){
						targetBlockRectTemp_[i][j] = false;
					}
				}
			}
			if(nowSetArea_ < 0){
				return;
			}
			
			// 設置場所がない時は抜ける
			if(placeBlock_ == null)
			{
				return;
			}
			// エリアの設置チェック
			setAreaNG_ = false;
			
			Assets.Scripts.data.Area area = AppData.GetTargetArea(nowSetArea_);
			
			int x = (int)placeBlock_.x_;
			int y = (int)placeBlock_.y_;
			
			// エリアがアップデートの時
			// （さっき設置したエリアは、元の位置にあったことになる）
			// なので、さっき設置したエリアで変換する
			// さっき設置したエリアの大きさを取得する
			if(CheckNowReplaceArea()){
				// In replace mode the footprint size comes from oldAreaKind_, the area being
				// moved, not from nowSetArea_.
				area = AppData.GetTargetArea(oldAreaKind_);
			}
			
			int areaW = area.sizeW_;
			int areaH = area.sizeH_;
			
			// areaReflect_ swaps width and height. For example, an area 3 wide and 2 tall is
			// tested as 2 wide and 3 tall.
			if(areaReflect_){
				areaW = area.sizeH_;
				areaH = area.sizeW_;
			}
			int posKind = 0;
			
			bool f = true;
			
			// The footprint extends to larger x and smaller y from the anchor. An area 2 wide and
			// 3 tall anchored at (10,20) covers x 10–11 and y 20, 19, 18. Once setAreaNG_ turns
			// true, both loops stop.
			for(i=x; i<x+areaW; i++){
				if(setAreaNG_){
					break;
				}
				for(j=y; j>y-areaH; j--){
					if(setAreaNG_){
						break;
					}
					
					// A tile off the map marks the placement as failed, as SetAreaAction refuses it.
					if(i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						setAreaNG_ = true;
						continue;
					}
					
					int k;
					
					// 設置位置算出
					int tmp = 0;
					int count = 0;
					// The column's top block is found by counting filled slots among the six and
					// taking index 6 - count. A column with two filled slots uses index 4.
					for(k=0; k<6; k++){
						if(allBlock_[i][j][k] != null){
							count++;
						}
					}
					tmp = 6 - count;
					posKind = tmp;
				
					Block b = allBlock_[i][j][posKind];
					
					// A missing top block clears f, which later sets cantSelectCursor_. The break
					// leaves only the y loop, so the scan goes on with the next x.
					if(b == null){
						f = false;
						break;
					}
					
					// d adds the block's CulcDepth to AdditionalDepth for its arrayZ_. The marker
					// is queued at d + 11, with screen coordinates made camera-relative by
					// subtracting camX and camY.
					int d = (b.CulcDepth()+AdditionalDepth(b.arrayZ_));
					
					// この位置に、施設がいっさいおけない時は、恒真を返す
					if(CheckInnerRestrictArea(i,j)){
						
						
						apdat_.InsertGameObject(11,
							0, (d + 10 + 1), 0, 0,
							b.GetQuaX() - camX,	
							b.GetQuaY() - camY);
						
						targetBlockRectTemp_[i][j] = true;
					}else{
						// One rejected cell sets setAreaNG_. That ends the scan, clears every
						// highlight below and selects the out-of-range message.
						setAreaNG_ = true;
					}
					
				}
			}
			
			if(setAreaNG_){
				for(i=0; i<60; i++){
					for(j=0; j<60; j++){
						targetBlockRectTemp_[i][j] = false;
					}
				}
			}
			
			// Modes 0 and 1 then re-mark only the anchor cell, after the clearing above, so the
			// cursor cell keeps a marker whenever CheckInnerRestrictArea accepts it, even if the
			// footprint failed.
			if(nowSetArea_ == 0 || nowSetArea_ == 1)
			{
				{
					i = x;
					j = y;
					
					// An anchor outside 0–59 gets no marker.
					if(i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						
					}
					else
					{
					
					
						// 設置位置算出
						int tmp = 0;
						int count = 0;
						for(int k=0; k<6; k++){
							if(allBlock_[i][j][k] != null){
								count++;
							}
						}
						tmp = 6 - count;
						posKind = tmp;
					
						Block b = allBlock_[i][j][posKind];
						
						if(b != null)
						{
						
							int d = (b.CulcDepth()+AdditionalDepth(b.arrayZ_));
							
							// この位置に、施設がいっさいおけない時は、恒真を返す
							if(CheckInnerRestrictArea(i,j)){
								
								
								apdat_.InsertGameObject(11,
									0, (d + 10 + 1), 0, 0,
									b.GetQuaX() - camX,	
									b.GetQuaY() - camY);
								
								targetBlockRectTemp_[i][j] = true;
							}
						}
					}
				}

			}
			
			// When every top block was found, the confirm prompt is set first and cantSetArea_ may
			// replace it. Codes 0 to 8 each have their own message and block confirming, and
			// setAreaNG_ shares the message of code 3. Any other value leaves the cursor
			// selectable.
			if(f){
				SetReformString("ここに設置しますか？" , 0 , CONTEST_NEW_ALL , 0);
				
				cantSelectCursor_ = false;
				if(cantSetArea_ == 0){
					SetReformString("エリア同士が重なっています" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 1){
					SetReformString("水がある所にエリアは設定できません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 2){
					SetReformString("未開拓の土地がある所にエリアは設定できません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 3 || setAreaNG_){
					SetReformString("領域外にエリアは設定できません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 4){
					SetReformString("施設がある所にエリアは設定できません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 5){
					SetReformString("段差がある所にエリアは設定できません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 6){
					SetReformString("エリア同士は隣接して置けません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 7){
					SetReformString("地盤の上には置けません" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
				if(cantSetArea_ == 8){
					SetReformString("エリアが置けない高さです" , CONTEST_NEW_ALL , 0 , 0);
					cantSelectCursor_ = true;
				}
			}else{
				cantSelectCursor_ = true;
			}
			
			// 置きエリアについて
			if(nowSetArea_ != -1)
			{
				// This pass runs only while placement still looks valid. It re-checks the
				// footprint, using the sizes from GetSize(), against CheckInnerRestrictArea. Its
				// break leaves only the y loop, so later columns may set the same message again.
				if(f && !cantSelectCursor_){
					
					// エリアを取得する
					Assets.Scripts.data.Area a = AppData.GetTargetArea(nowSetArea_);
					
					// 範囲になければ、置けない
					int startX, startY;
					startX = (int)placeBlock_.x_;
					startY = (int)placeBlock_.y_;
					
					int areaSizeW = a.GetSize()[0];
					int areaSizeH = a.GetSize()[1];
					
					// リフレクトしていたら、入れ替える
					if(areaReflect_){
						areaSizeW = a.GetSize()[1];
						areaSizeH = a.GetSize()[0];
					}
					
					for(i=startX; i<startX+areaSizeW; i++)
					{
						for(j=startY; j>startY-areaSizeH; j--)
						{
							// ここに置けない時、置けないと表示
							if(!CheckInnerRestrictArea(i, j))
							{
								SetReformString("未開拓の土地がある所にエリアは設定できません", CONTEST_NEW_ALL, 0, 0);
								cantSelectCursor_ = true;
								break;
							}
						}
					}
				}
			}
			
			// Mode 0 always replaces the message and blocks confirming. Mode 1 replaces the
			// message but keeps cantSelectCursor_ as computed above.
			if(nowSetArea_ == 0){
				SetReformString("撤去するエリアを選んでください。エリア上の施設も撤去されます。" , CONTEST_NEW_ALL , 0 , 0);
				cantSelectCursor_ = true;
			}else
			if(nowSetArea_ == 1){
				SetReformString("配置換えする施設を選んでください。" , 0 , CONTEST_NEW_ALL , 55);
			}
		}

		/// <summary>
		/// エリアフチ分布図を初期化
		/// </summary>
		public static void InitAreaHutiMap()
		{
			// Resets every mask value to 0 and every depth to -1, and snapshots each cell's area
			// kind, the hutiKind_ of GetBlockPos's block and GetPosDepth. hutiKind_ is read
			// without a null check, so GetBlockPos must return a block for every cell.
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					areaHutiMap_[i][j] = 0;
					areaHutiMapDepth_[i][j] = -1;
					
					// 一番トップのブロックを取得
					Block b = GetBlockPos(i, j);

					tempAreaTopKind_[i][j] = GetAreaKind(i, j);
					tempAreaTopHuti_[i][j] = b.hutiKind_;
					tempAreaTopDepth_[i][j] = GetPosDepth(i, j);
				}
			}
		}
		/// <summary>
		/// エリアフチ分布図を更新
		/// </summary>
		public static void UpdateAreaHutiMap()
		{
			// Rebuilds the snapshots first, so the kind and depth read below match the current
			// grid.
			InitAreaHutiMap();
			
			// エリアフチ分布図を作成
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					int val = 0;
					
					// 対象のエリアの種類
					int kind = tempAreaTopKind_[i][j];
					
					int areaDepth = tempAreaTopDepth_[i][j];
					
					// 周りに同じエリアがなかったら、その方向にフチを表示する
					bool up = false,down = false, left = false, right = false;
					// 対象がエリアの時
					if(GetAreaKind(i, j) >= 0){
						up = true;
						down= true;
						left = true;
						right = true;
					}
					
					// An area cell starts with all four edges on, and a neighbour whose kind
					// differs from this cell's snapshot kind also turns that edge on. Neighbours
					// off the map are not checked, so edges on the map border keep their starting
					// value.
					if(j-1 >= 0 && GetAreaKind(i, j-1) != kind){
						up = true;
					}
					if(i+1 < 60 && GetAreaKind(i+1, j) != kind){
						right = true;
					}
					
					if(j+1 < 60 && GetAreaKind(i, j+1) != kind){
						down = true;
					}
					
					if(i-1 >= 0 && GetAreaKind(i-1, j) != kind){
						left = true;
					}
					
					
					// 道で埋め尽くされたら消す
					
					if(i-1 >= 0){
						// An edge facing a road neighbour (a roadMap_ value of 0 or more) is
						// turned off.
						int rkind = roadMap_[i-1][j];
						
						if(rkind >=0){ // もし、道だったら
							left = false;
						}
					}
					
					if(j+1 < 60){
						// 道取得
						int rkind = roadMap_[i][j+1];
						
						if(rkind >= 0){ // もし、道だったら
							down = false;
						}
					}

					// 道取得
					if(i+1 < 60){
						int rkind = roadMap_[i+1][j];
						
						if(rkind >= 0){ // もし、道だったら
							right = false;
						}	
					}	
					
					if(j-1 >= 0){
						// 道取得
						int rkind = roadMap_[i][j-1];
						
						if(rkind >= 0){ // もし、道だったら
							up = false;
						}	
					}
					
					
					// 同じ場所にあるエリアで塗りつぶす
					if(i-1 >= 0 && GetAreaKind(i-1, j) >= 0){
						{
							// An edge facing any area neighbour is also turned off, whatever that
							// area's kind. An edge therefore survives only toward a non-road,
							// non-area cell or toward the map border.
							left = false;
						}
					}
						
					if(j+1 < 60 && GetAreaKind(i, j+1) >= 0){
						{
							down = false;
						}
					}
						
					if(i+1 < 60 && GetAreaKind(i+1, j) >= 0){
						{
							right = false;
						}
					}
					if(j-1 >= 0 && GetAreaKind(i, j-1) >= 0){
						{
							up = false;
						}
					}
					
					// The mask packs up (j-1) as 8, right as 4, down as 2 and left as 1. For
					// example, an area cell with open land above and to the left and areas on its
					// other sides gets 8 + 1 = 9.
					if(up){
						val += 8;
					}
					if(right){
						val += 4;
					}
					if(down){
						val += 2;
					}
					if(left){
						val += 1;
					}
					
					areaHutiMap_[i][j] = val;
					
					areaHutiMapDepth_[i][j] = areaDepth;
				}
			}
		}
		
		/// <summary>
		/// 低くする所を初期化
		/// </summary>
		public static void UpdateLowerBlock()
		{
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					// Works on slots 3–5 of each column (t = 5). A column whose slot 5 holds a
					// block of kind 46 is skipped. Otherwise, when slots 3 and 4 are both empty,
					// slot 4 gets a new Block(MAP_DEPTH_ALL), followed by ResetStaticId(4).
					int t = 5;
					
					// 水路だったら、何もしない
					if(allBlock_[i][j][t] != null){
						if(allBlock_[i][j][t].kind_ == 46){
							continue;
						}
					}
					
					if(allBlock_[i][j][t-2] == null && allBlock_[i][j][t-1] == null){
						Block block = new Block(MAP_DEPTH_ALL);
						allBlock_[i][j][t-1] = block;
						ResetStaticId(t-1);
					}
				}
			}
		}

		
		/// <summary>
		/// 道分布図の初期化
		/// </summary>
		public static void InitRoadMap(){
			// -1 marks a cell without a road. UpdateAreaHutiMap treats any value of 0 or more as a
			// road.
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					roadMap_[i][j] = -1;
				}
			}
		}
		/// <summary>
		/// 道分布図設定
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		public static void SetRoadMap(int x, int y, int kind){
			// There is no bounds check, so x and y must be within 0–59.
			roadMap_[x][y] = kind;
		}
		
		
		/// <summary>
		/// 道分布図の伺い
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		public static int GetRoadMap(int x, int y){
			// Out-of-map queries return -9999, which differs from the no-road value -1.
			if(x < 0 || x >= 60 || y < 0 || y >= 60){
				return -9999;
			}
			return roadMap_[x][y];
		}
		
		/// <summary>
		/// セット後の案情報を初期化
		/// </summary>
		public static void InitAfterSetMap(){
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					afterSetMap_[i][j] = -1;
				}
			}
		}
		
		/// <summary>
		/// セット後の案情報を初期化
		/// </summary>
		public static void MakeAfterSetMap(){
			
			// 今の案を採用
			for(int i=0; i<60; i++){
				// afterSetMap_ becomes the planned road layout: a copy of roadMap_ with the
				// dragged line written on top as nowSetRoadKind_. IsSetOkRoad reads this plan.
				for(int j=0; j<60; j++){
					afterSetMap_[i][j] = GetRoadMap(i, j);
				}
			}
			
			int startX = setRoadStartX_;
			int startY = setRoadStartY_;
			int endX = setRoadEndX_;
			int endY = setRoadEndY_;
			
			// The unsorted start coordinates are kept because the line is pinned to the row or
			// column where the drag began, not to the smaller coordinate.
			int oldStartX = setRoadStartX_;
			int oldStartY = setRoadStartY_;
			int oldEndX = setRoadEndX_;
			int oldEndY = setRoadEndY_;
			
			// 座標を入れ替え
			int tmp;
			if(endX < startX){
				tmp = startX;
				startX = endX;
				endX = tmp;
			}
			
			int tmp2;
			if(endY < startY){
				tmp2 = startY;
				startY = endY;
				endY = tmp2;
			}
			
			// This check comes after sorting, so any -1 corner is now in startX or startY. The
			// plan then stays a plain copy of the road map.
			if(startX == -1 || startY == -1 || endX == -1 || endY == -1){
				return;
			}
			
			// 差分を求め、絶対値にする
			int dx = endX - startX;
			int dy = endY - startY;
			
			if(dx < 0){ dx *= -1;}
			if(dy < 0){ dy *= -1;}
			
			//  XかYの大きい方をがわを定義とする。
			if(dx >= dy){ // Xの方が大きい時
				// The line follows the longer axis, and a tie goes to x. Start (5,10) and end
				// (9,12) give dx 4 and dy 2, so y is pinned to 10 and x 5–9 is filled. Start
				// (5,10) and end (3,20) pin x to 5 and fill y 10–20.
				endY = oldStartY;
				startY = oldStartY;
			}else if(dy >= dx){ // Yの方が大きい時
				endX = oldStartX;
				startX = oldStartX;
			}
			
			// 最新の情報
			for(int i=startX; i<endX+1; i++){
				for(int j=startY; j<endY+1; j++){
					afterSetMap_[i][j] = nowSetRoadKind_;
				}
			}
		}
		
		
		/// <summary>
		/// セット以前案情報を設定
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		/// <param name='kind'>
		/// 設定種別
		/// </param>
		public static void SetAfterSetMap(int x, int y, int kind){
			// Writes outside the map are ignored and reads return -1, the empty value, so window
			// checks at the border count missing cells as empty.
			if(!CheckInnerMap(x, y)){
				return;
			}
			afterSetMap_[x][y] = kind;
		}
		
		/// <summary>
		/// セット以前案情報を参照
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		/// <returns>
		/// セット以前案種別
		/// </returns>
		public static int GetAfterSetMap(int x, int y){
			if(!CheckInnerMap(x, y)){
				return -1;
			}
			return afterSetMap_[x][y];
		}

		/// <summary>
		/// エリアの上に道を配置不能か（配置可能は、true）
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is on area road; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsOnAreaRoad(){
			// Turns the drag into the same single line as MakeAfterSetMap. Returns true as soon as
			// any cell on it has an area kind other than -1, and false when a coordinate is
			// negative.
			int startX = setRoadStartX_;
			int startY = setRoadStartY_;
			int endX = setRoadEndX_;
			int endY = setRoadEndY_;
			
			int oldStartX = setRoadStartX_;
			int oldStartY = setRoadStartY_;
			int oldEndX = setRoadEndX_;
			int oldEndY = setRoadEndY_;
			
			// 座標を入れ替え
			int tmp;
			if(endX < startX){
				tmp = startX;
				startX = endX;
				endX = tmp;
			}
			
			int tmp2;
			if(endY < startY){
				tmp2 = startY;
				startY = endY;
				endY = tmp2;
			}
			
			// 差分を求め、絶対値にする
			int dx = endX - startX;
			int dy = endY - startY;
			
			if(dx < 0){ dx *= -1;}
			if(dy < 0){ dy *= -1;}
			
			//  XかYの大きい方をがわを定義とする。
			if(dx >= dy){ // Xの方が大きい時
				endY = oldStartY;
				startY = oldStartY;
			}else if(dy >= dx){ // Yの方が大きい時
				endX = oldStartX;
				startX = oldStartX;
			}
			
			if(startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0){
				for(int i=startX; i<endX+1; i++){
					for(int j=startY; j<endY+1; j++){
						if(GetAreaKind(i, j) != -1){
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// １以上の未開拓の土地があるか（配置不可能は、true)
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is on un explorer road; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsUnExplorerRoad(){
			// Uses the same line normalisation. Returns true when any cell on the line fails
			// GetOpenMap, and false if none does or a coordinate is negative.
			int startX = setRoadStartX_;
			int startY = setRoadStartY_;
			int endX = setRoadEndX_;
			int endY = setRoadEndY_;
			
			int oldStartX = setRoadStartX_;
			int oldStartY = setRoadStartY_;
			int oldEndX = setRoadEndX_;
			int oldEndY = setRoadEndY_;
			
			// 座標を入れ替え
			int tmp;
			if(endX < startX){
				tmp = startX;
				startX = endX;
				endX = tmp;
			}
			
			int tmp2;
			if(endY < startY){
				tmp2 = startY;
				startY = endY;
				endY = tmp2;
			}
			
			// 差分を求め、絶対値にする
			int dx = endX - startX;
			int dy = endY - startY;
			
			if(dx < 0){ dx *= -1;}
			if(dy < 0){ dy *= -1;}
			
			//  XかYの大きい方をがわを定義とする。
			if(dx >= dy){ // Xの方が大きい時
				endY = oldStartY;
				startY = oldStartY;
			}else if(dy >= dx){ // Yの方が大きい時
				endX = oldStartX;
				startX = oldStartX;
			}
			
			if(startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0){
				for(int i=startX; i<endX+1; i++){
					for(int j=startY; j<endY+1; j++){
						if(!GetOpenMap(i, j)){
							return true;
						}
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// １以上の水柱があるか（配置不可能は、true)
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is water road; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsWaterRoad(){
			// Uses the same line normalisation. Returns true when any cell on the line has a water
			// amount above 0.
			int startX = setRoadStartX_;
			int startY = setRoadStartY_;
			int endX = setRoadEndX_;
			int endY = setRoadEndY_;
			
			int oldStartX = setRoadStartX_;
			int oldStartY = setRoadStartY_;
			int oldEndX = setRoadEndX_;
			int oldEndY = setRoadEndY_;
			
			// 座標を入れ替え
			int tmp;
			if(endX < startX){
				tmp = startX;
				startX = endX;
				endX = tmp;
			}
			
			int tmp2;
			if(endY < startY){
				tmp2 = startY;
				startY = endY;
				endY = tmp2;
			}
			
			// 差分を求め、絶対値にする
			int dx = endX - startX;
			int dy = endY - startY;
			
			if(dx < 0){ dx *= -1;}
			if(dy < 0){ dy *= -1;}
			
			//  XかYの大きい方をがわを定義とする。
			if(dx >= dy){ // Xの方が大きい時
				endY = oldStartY;
				startY = oldStartY;
			}else if(dy >= dx){ // Yの方が大きい時
				endX = oldStartX;
				startX = oldStartX;
			}
			
			if(startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0){
				for(int i=startX; i<endX+1; i++){
					for(int j=startY; j<endY+1; j++){
						if(GetPointWaterAmount(i, j) > 0){
							return true;
						}
					}
				}
			}
			
			return false;
		}

		
		/// <summary>
		/// セットして良い道か（配置可能は、true)
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is set ok road; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsSetOkRoad(){
			// Each cell of the line is tested in the four 2×2 windows that contain it, with
			// top-left corners (i-1,j-1), (i,j-1), (i-1,j) and (i,j), and one full window rejects
			// the whole line. The test reads afterSetMap_, so MakeAfterSetMap must have built the
			// plan first.
			int startX = setRoadStartX_;
			int startY = setRoadStartY_;
			int endX = setRoadEndX_;
			int endY = setRoadEndY_;
			
			int oldStartX = setRoadStartX_;
			int oldStartY = setRoadStartY_;
			int oldEndX = setRoadEndX_;
			int oldEndY = setRoadEndY_;
			
			// 座標を入れ替え
			int tmp;
			if(endX < startX){
				tmp = startX;
				startX = endX;
				endX = tmp;
			}
			
			int tmp2;
			if(endY < startY){
				tmp2 = startY;
				startY = endY;
				endY = tmp2;
			}
			
			// 差分を求め、絶対値にする
			int dx = endX - startX;
			int dy = endY - startY;
			
			if(dx < 0){ dx *= -1;}
			if(dy < 0){ dy *= -1;}
			
			//  XかYの大きい方をがわを定義とする。
			if(dx >= dy){ // Xの方が大きい時
				endY = oldStartY;
				startY = oldStartY;
			}else if(dy >= dx){ // Yの方が大きい時
				endX = oldStartX;
				startX = oldStartX;
			}
			
			
			if(startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0){
				for(int i=startX; i<endX+1; i++){
					for(int j=startY; j<endY+1; j++){
						int afterKind = GetAfterSetMap(i,j);
						if(!CheckIsSetOkRoad(i-1,  j-1, afterKind)){
							return false;
						}
						if(!CheckIsSetOkRoad(i,  j-1, afterKind)){
							return false;
						}
						if(!CheckIsSetOkRoad(i-1,  j, afterKind)){
							return false;
						}
						if(!CheckIsSetOkRoad(i,  j, afterKind)){
							return false;
						}
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// チェックしてOKな道か（配置可能は、true)
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is check is set ok road; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		public static bool CheckIsSetOkRoad(int x,int y, int kind){
			// Counts planned road cells in the 2×2 window whose top-left is (x,y) and refuses when
			// all four are filled, so the plan cannot hold a solid 2×2 road square. Roads at
			// (3,3), (4,3) and (3,4) plus the new cell (4,4) give count 4 and false. When kind is
			// -1 the count stays 0 and the result is true.
			int val = -1;
			int ox=-1, oy=-1;
			int count = 0;
			ox = x;
			oy = y;
			count = 0;
			if(kind != -1){
			for(int i=ox; i<ox+2; i++){
				for(int j=oy; j<oy+2; j++){
					val = GetAfterSetMap(i, j);
					
					if(val != -1){
						count++;
					}
				}
			}
			}
			// カウントが四つの時は配置出来ない
			if(count >= 4){
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// 人口配置を初期化
		/// </summary>
		public static void InitAreaPop()
		{
			// Each cell has four population slots, indexed 0–3 by kind. SetAreaPop and GetAreaPop
			// check no bounds, so callers must stay within 60×60×4.
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					for(int k=0; k<4; k++)
					{
						areaPopMap_[i][j][k] = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// 人口配置を設定
		/// </summary>
		public static void SetAreaPop(int x, int y, int kind, int val)
		{
			areaPopMap_[x][y][kind] = val;
		}
		/// <summary>
		/// 人口配置を参照
		/// </summary>
		public static int GetAreaPop(int x, int y, int kind)
		{
			return areaPopMap_[x][y][kind];
		}
		
		/// <summary>
		/// エリアの上に施設を置けるか（置けるは、true)
		/// </summary>
		public static bool IsAreaPoint(data.Chip c){
			// The chip covers x up to x + width - 1 and y down to y - height + 1. A 2×2 chip at
			// (7,9) checks (7,9), (7,8), (8,9) and (8,8). Any cell with area kind -1 gives false.
			for(int i=(int)c.x_; i<(int)c.x_+c.GetSizeW(); i++){
				for(int j=(int)c.y_; j>(int)c.y_-c.GetSizeH(); j--){
					// この座標が、エリアとしてあり得ない時は、
					if(GetAreaKind(i, j) == -1){
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// エリア生産ＩＤ分布図初期化
		/// </summary>
		public static void InitAreaProductIdMap(){
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					InitAreaProductId(i, j);
				}
			}
		}
		
		/// <summary>
		/// エリア生産ＩＤ分布図参照
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		public static int GetAreaProductId(int x, int y){
			// Outside the map the result is -2, which differs from -1 for an in-map cell with no
			// area. Both fail the id >= 0 tests used by callers.
			if(x < 0 || y < 0 || x >= 60 || y >= 60){
				return -2;
			}
			int val = areaProductIdMap_[x][y];
			return val;
		}
		
		/// <summary>
		/// エリア生産Ｉｄ分布図_個別初期化
		/// </summary>
		/// <param name='x'>
		/// X座標。
		/// </param>
		/// <param name='y'>
		/// Y座標。
		/// </param>
		public static void InitAreaProductId(int x, int y){
			areaProductIdMap_[x][y] = -1;
		}
				
		/// <summary>
		/// 選択中エリアの点滅
		/// </summary>
		/// <param name='g'>
		/// Graphics object.
		/// </param>
		/// <param name='camX'>
		/// The camera x position.
		/// </param>
		/// <param name='camY'>
		/// The camera y position.
		/// </param>
		public void FlashNowSelectArea(Graphics g, int camX, int camY)
		{
			// もし「入れ替え」の時は置き換え時のフラッシュを実行。
			// このメソッドから抜ける
			if(CheckNowReplaceArea()){
				return ;
			}
			
			// マップにクリックした時、このブロックを保持しておく
			
			areaProductId = -1;
			
			// 設置場所がない時
			if(placeBlock_ == null)
			{
				return;
			}
			
			// areaProductId was set to -1 just above, so an early return leaves no stale id. Here
			// it is read from the cell under placeBlock_.
			int x = (int)placeBlock_.x_;
			int y = (int)placeBlock_.y_;
			
			// この場所の生産Idを取得する
			// このIdと同じエリアを探しに行く
			areaProductId = GetAreaProductId(x, y);
			
			// -1 means the clicked cell belongs to no area, so nothing flashes.
			if(areaProductId == -1){
				return;
			}
			
			
			// 同じ生産IＤを指していたら、点滅表示する
			int j;
			
			int posKind = 0;
			
			bool f = true;
			
			// Every cell that shares the clicked id gets a marker (first argument 29) on its top
			// block, placed the same way as in DrawSetArea. A missing top block breaks only the
			// inner loop.
			for(int i=0; i<60; i++){
				for(int k=0; k<60; k++){
					if(areaProductIdMap_[i][k] == areaProductId)
					{
						
						// 設置位置算出
						int tmp = 0;
						int count = 0;
						for(j=0; j<6; j++){
							if(allBlock_[i][k][j] != null){
								count++;
							}
						}
						tmp = 6 - count;
						posKind = tmp;
					
						Block b = allBlock_[i][k][posKind];
						
						if(b == null){
							f = false;
							break;
						}
						
						int d = (b.CulcDepth()+AdditionalDepth(b.arrayZ_));
						
						// アンカー
						int bx = b.GetQuaX() - camX;
						int by = b.GetQuaY() - camY;
						
						// この位置に、施設がいっさいおけない時は、恒真を返す
						if(CheckInnerRestrictArea(i,k)){	
							apdat_.InsertGameObject(29,
								0, (d + 10 + 1), 0, 0,
								bx,	by);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 選択中エリアの点滅(置き換え用)
		/// </summary>
		/// <param name='g'>
		/// Graphics object.
		/// </param>
		/// <param name='camX'>
		/// The camera x position.
		/// </param>
		/// <param name='camY'>
		/// The camera y position.
		/// </param>
		public void FlashNowSelectReplaceArea(Graphics g, int camX, int camY)
		{
			// When oldAreaPosStart_ holds exactly this pair, nothing is drawn.
			if(oldAreaPosStart_[0] == ADD_FEVER_WIN_CONCOUR && oldAreaPosStart_[1] == - 9999)
			{
				return ;
			}
			
			
			// 同じ生産IＤを指していたら、点滅表示する
			int j;
			
			int posKind = 0;
			
			bool f = true;
			
			// Cells flagged in oldAreaExist_ get a marker with first argument 33, using the same
			// top-block and depth calculation as the other previews.
			for(int i=0; i<60; i++){
				for(int k=0; k<60; k++){
					// 存在してなければ、処理を飛ばす
					if(!oldAreaExist_[i][k]){
						continue;
					}
					
					// 設置位置算出
					int tmp = 0;
					int count = 0;
					for(j=0; j<6; j++){
						if(allBlock_[i][k][j] != null){
							count++;
						}
					}
					tmp = 6 - count;
					posKind = tmp;
				
					Block b = allBlock_[i][k][posKind];
					
					if(b == null){
						f = false;
						break;
					}
					
					int d = (b.CulcDepth()+AdditionalDepth(b.arrayZ_));
					
					// アンカー
					int bx = b.GetQuaX() - camX;
					int by = b.GetQuaY() - camY;
					
					// この位置に、施設がいっさいおけない時は、恒真を返す
					if(CheckInnerRestrictArea(i,k)){	
					apdat_.InsertGameObject(33,
						0, (d + 10 + 1), 0, 0,
						bx,	by);
					}
				}
			}
		}
		
		/// <summary>
		/// エリアパラメータを初期化
		/// </summary>
		public static void InitAllAreaParam(){
			allAreaParam_.RemoveAllElements();
		}
		
		/// <summary>
		/// エリアパラメータを計算
		/// </summary>
		public static void CulcAllAreaParam()
		{
			// Rebuilds allAreaParam_ from scratch, with one int[11] per production id that sums
			// GetCheckPointParam over that id's cells. Index 9 is never summed and starts at 0, so
			// each rebuild restarts the counter that AllAreaTimeEla increments.
			allAreaParam_.RemoveAllElements();
			
			// エリアチェック
			for(int i=0; i<60; i++){
				for(int j=0; j<60; j++){
					int id = GetAreaProductId(i, j);
					
					// idが-1未満の時は、処理をしない
					if(id >= 0){
						
						// Searches the list in order, and the first entry with this id absorbs the
						// cell's values at indexes 1–8 and 10.
						bool cntFlag = true;
						// すでに生成IDの要素が存在したら、それらを加算
						for(int k=0; k<allAreaParam_.Size(); k++){
							
							int[] sub = allAreaParam_.ElementAt(k);
							
							if(sub[0] == id){
								
								// 対象エリアのチップのポイント
								int[] tmpPointParam = GetCheckPointParam(i, j);
								
								allAreaParam_.ElementAt(k)[10] += tmpPointParam[10];
								allAreaParam_.ElementAt(k)[1] += tmpPointParam[1];
								allAreaParam_.ElementAt(k)[2] += tmpPointParam[2];
								allAreaParam_.ElementAt(k)[3] += tmpPointParam[3];
								allAreaParam_.ElementAt(k)[4] += tmpPointParam[4];
								allAreaParam_.ElementAt(k)[5] += tmpPointParam[5];
								allAreaParam_.ElementAt(k)[6] += tmpPointParam[6];
								allAreaParam_.ElementAt(k)[7] += tmpPointParam[7];
								allAreaParam_.ElementAt(k)[8] += tmpPointParam[8];
								cntFlag = false;
								break;
							}
						}
						
						// 要素として加える
						if(cntFlag){
							// A new id uses the cell's own array as its entry, with index 0
							// holding the id.
							int[] param = GetCheckPointParam(i, j);
							param[0] = id;
							allAreaParam_.AddElement(param);
						}
					}
				}
			}
		}

		/// <summary>
		/// チェックポイントパラメータ取得
		/// </summary>
		/// <returns>
		/// チェックポイントパラメータ
		/// </returns>
		public static int[] GetCheckPointParam(int x, int y){
			// The layout is shared with allAreaParam_ and tempAreaParam_: index 0 is the
			// production id (-9999 when there is none), 1 quality, 2 population, 3 sport, 4
			// nature, 5 fun, 6 comfort, 7 and 8 always 0 here, 9 left at 0, and 10 scene.
			int[] param = new int[11];
			for(int i=0; i<11; i++){
				param[i] = 0;
			}
			param[0] = -9999;

			int areaProductId = GetAreaProductId(x, y);
			if(areaProductId >= 0){
				param[0] = areaProductId;
			}
			data.Chip addChip = GetPosChip(x, y);



			// nullの時、処理せず、終了。
			if(addChip == null){
				// Without a chip only the id is filled, and all values stay 0.
				return param;
			}
			
			// 風景
			param[10] = addChip.GetParamScene();
			// 質
			param[1] = addChip.GetQuality();
			// 人口
			param[2] = addChip.GetPop();
			// 体力
			param[3] = addChip.GetParamSport_();
			// 自然
			param[4] = addChip.GetParamNature_();
			// 娯楽
			param[5] = addChip.GetParamFun_();
			// 快適
			param[6] = addChip.GetParamComfort_();
			
			// アトラクション
			param[8] = 0;
			// 期間限定
			param[7] = 0;
			
			return param;
		}
		
		/// <summary>
		/// 指定エリアパラメータ取得
		/// </summary>
		/// <returns>
		/// 加算パラメータ
		/// </returns>
		/// <param name='productId'>
		/// 範囲内のエリアＩＤ
		/// </param>
		public static int[] GetTargetProductIdAreaParam(int productId)
		{
			// 返す用のパラメータ
			for(int i=0; i<11; i++){
				// The result is built in the static tempAreaParam_, which is reset here with index
				// 0 set to -9999.
				tempAreaParam_[i] = 0;
			}
			tempAreaParam_[0] = -9999;
			
			// 最初のエリアしか使わない時
			bool firstFlg = false;
			
			// 最初のエリアのフラグが立っていない時、
			// ここに、特殊なチップを置かないと、エリアノマスたちは、最初からカウントされない
			if(!firstFlg){
				// 対象のエリアが入っていない時、予約済みを含めて、入っている所から踏まえて、加算する。
				// 対象のエリアのパラメータ
				
				// 近傍のチップの足し算。
				
				for(int i=0; i<60; i++){
					for(int j=0; j<60; j++){
						// Cells of the target area add their area kind's nature, comfort, fun and
						// sport once, at the first matching cell in scan order (x outer, y inner).
						// Each matching cell then adds its own GetPosChip chip.
						int spId = GetAreaProductId(i, j);
						
						if(spId == productId){
							
							// 加算
							// エリア自体を加算
							
							if(!firstFlg){
							int areaKind = GetAreaKind(i, j);
							Assets.Scripts.data.Area area = AppData.GetTargetArea(areaKind);
							tempAreaParam_[4] += area.paramNature_;
							tempAreaParam_[6] += area.paramComfort_;
							tempAreaParam_[5] += area.paramFun_;
							tempAreaParam_[3] += area.paramSport_; 							
							firstFlg = true;
							}
							
							data.Chip addChip;
							// 近傍のチップを加算
							addChip = GetPosChip(i, j);
							
							if(addChip != null){
								// CulcGetAddAreaParam returns a new array, so tempAreaParam_ is
								// replaced here rather than changed in place.
								tempAreaParam_ = CulcGetAddAreaParam(tempAreaParam_, addChip);
							}
							
							
						}else{
							
							// 近傍に対象エリアが入っているところ
							int checkX = 0;
							// A cell outside the area adds its GetPosChip2 chip once for each of
							// its four neighbours that has the target id and passes
							// CheckInnerRestrictArea, so a cell touching the area on two sides
							// adds it twice. A null chip moves on to the next cell through
							// continue.
							int checkY = 0;
							int checkProductId = 0;
							
							// 上チェック
							checkX = i;
							checkY = j - 1;
							
							if(CheckInnerRestrictArea(checkX, checkY)){
								checkProductId = GetAreaProductId(checkX, checkY);
								if(checkProductId == productId){
								
								data.Chip addChip;
								// 近傍のチップを加算
								addChip = GetPosChip2(i, j);
								
								if(addChip == null){
									continue;
								}
								
								tempAreaParam_ = CulcGetAddAreaParam(tempAreaParam_, addChip);
							}
							}
							
							// 下チェック
							checkX = i;
							checkY = j + 1;
							
							if(CheckInnerRestrictArea(checkX, checkY)){
								checkProductId = GetAreaProductId(checkX, checkY);
								if(checkProductId == productId){
								
								data.Chip addChip;
								// 近傍のチップを加算
								addChip = GetPosChip2(i, j);
								
								if(addChip == null){
									continue;
								}
								
								tempAreaParam_ = CulcGetAddAreaParam(tempAreaParam_, addChip);
							}
							}
							
							// 左チェック
							checkX = i-1;
							checkY = j;
							
							if(CheckInnerRestrictArea(checkX, checkY)){
								checkProductId = GetAreaProductId(checkX, checkY);
								if(checkProductId == productId){
								
								data.Chip addChip;
								// 近傍のチップを加算
								addChip = GetPosChip2(i, j);
								
								if(addChip == null){
									continue;
								}
								
								tempAreaParam_ = CulcGetAddAreaParam(tempAreaParam_, addChip);
							}
							}
							
							// 右チェック
							checkX = i+1;
							checkY = j;
							
							if(CheckInnerRestrictArea(checkX, checkY)){
								checkProductId = GetAreaProductId(checkX, checkY);
								if(checkProductId == productId){
								
								data.Chip addChip;
								// 近傍のチップを加算
								addChip = GetPosChip2(i, j);
								
								if(addChip == null){
									continue;
								}
								
								tempAreaParam_ = CulcGetAddAreaParam(tempAreaParam_, addChip);
							}
							}
						}
					}
				}
			}
			
			return tempAreaParam_;
		}
		
		/// <summary>
		/// 対象のエリアパラメータを足した値を取得する。
		/// </summary>
		/// <returns>
		/// 合計パラメータ
		/// </returns>
		/// <param name='areaParam'>
		/// エリアパラメータ
		/// </param>
		/// <param name='c'>
		/// 足すチップ
		/// </param>
		public static int[] CulcGetAddAreaParam(int[] areaParam, data.Chip c){
			// The sums read tempAreaParam_, which is the array every call in this document passes
			// as areaParam. Indexes 7 and 8 carry over, index 9 is 0, and index 0 is set back to
			// -9999, so the result keeps no id.
			int[] ret = new int[11];
			// 風景
			ret[10] = tempAreaParam_[10] + c.GetParamScene();
			// 質
			ret[1] = tempAreaParam_[1] + c.GetQuality();
			// 人口
			ret[2] = tempAreaParam_[2] + c.GetPop();
			// 体力
			ret[3] = tempAreaParam_[3] + c.GetParamSport_();
			// 自然
			ret[4] = tempAreaParam_[4] + c.GetParamNature_();
			// 娯楽
			ret[5] = tempAreaParam_[5] + c.GetParamFun_();
			// 快適
			ret[6] = tempAreaParam_[6] + c.GetParamComfort_();
			// アトラクション
			ret[8] = tempAreaParam_[8];
			// 期間限定
			ret[7] = tempAreaParam_[7];
			ret[0] = -9999;
			
			return ret;
		}
		
		/// <summary>
		/// 全エリア経過時間経過
		/// </summary>
		public void AllAreaTimeEla(){
			// Each call adds one to index 9 of every entry.
			for(int i=0; i<allAreaParam_.Size(); i++){
				allAreaParam_.ElementAt(i)[9] ++;
			}
		}
		
		/// <summary>
		/// エリア上の動物を消す
		/// </summary>
		/// <param name='areaProductId'>
		/// Area product identifier.
		/// </param>
		public static void RemoveAnimalOnArea(int areaProductId)
		{
			// The loop runs from the end so that removing an element does not shift the elements
			// still to be visited.
			for(int i=allAnimal_.Size()-1; i>=0; i--){
				data.Animal a = allAnimal_.ElementAt(i);
				if(a.areaProductId_ == areaProductId){
					// 動物削除
					allAnimal_.RemoveElementAt(i);
				}
			}
		}

		/// <summary>
		/// 特定の動物を削除
		/// </summary>
		/// <param name='animalProductId'>
		/// Animal product identifier.
		/// </param>
		public static void RemoveAnimal(int animalProductId){
			// Removes only the first animal with this productId_, then stops.
			for(int i=0; i<allAnimal_.Size(); i++){
				data.Animal a = allAnimal_.ElementAt(i);
				if(a.productId_ == animalProductId){
					// 動物削除
					allAnimal_.RemoveElementAt(i);
					return;
				}
			}
		}
		
		/// <summary>
		/// 動物をエリアに出す
		/// </summary>
		/// <param name='productId'>
		/// エリア生産識別子
		/// </param>
		/// <param name='tKind'>
		/// 種別
		/// </param>
		public static void MakeAnimalToArea(int productId, int tKind)
		{
			
			// Holds up to 500 candidate entrance cells as (x, y) pairs, with -1 marking unused
			// rows. productIdListIdx counts the filled rows.
			int[][] productIdPosList = JTool.MakeArray<int[][]>(new int[]{500, 2});
			
			int i,j;
			for(i=0; i<500; i++){
				for(j=0; j<2; j++){
					productIdPosList[i][j] = -1;
				}
			}
			int productIdListIdx = 0;
			
			Boolean hutiForceFlg = false;
			
			int areaKind = -1;
			
			// エリア生産IDを見て、この場所を書いていく
			for(int k=0; k<60; k++){
				for(int l=0; l<60; l++){
					// この型役のエリア
					if(GetAreaProductId(k, l) == productId){
						// Candidates are cells with this production id whose area kind allows
						// animals and whose water amount is 0. areaKind takes the kind of the
						// first candidate where canSetChip_ is true.
						Block block = GetBlockPos(k, l);
						Assets.Scripts.data.Area xArea = AppData.GetTargetArea(areaKind_[k][l]);
						
						// このエリアには動物が入れない時は、スキップ
						if(!xArea.IsAnimal()){
							continue;
						}
						
						// ブロックのフチの強制実行
						if(block.hutiForce_){
							// Any animal-allowing cell of the area sets hutiForceFlg, even one
							// with water that is not a candidate.
							hutiForceFlg = true;
						}
						
						// 水がおかれていない時、入り口座標を出す
						if(GetPointWaterAmount(k, l) == 0){
							productIdPosList[productIdListIdx][0] = k;
							productIdPosList[productIdListIdx][1] = l;
							productIdListIdx++;
							
							
							Boolean setF = true;
							// エリアでおけるか
							if(!canSetChip_[k][l]){
								setF = false;
							}
							// 種類を保存（最初に見つかった種別を入れとく ）
							if(areaKind == -1){
								// 置けた種類を保存
								if(setF){
									areaKind = GetAreaKind(k, l);
								}
							}
						}
					}
				}
			}
			
			// ブロックの段差の強制実行が
			// 配置可能か
			if(hutiForceFlg){
				// 一度のfor分で、入り口の候補を作る
				for(i=0;i<productIdListIdx;i++){
					// When the flag is set, candidates are narrowed to cells whose block has
					// hutiForce_ and whose canSetChip_ is true, then packed to the front of the
					// list. If none qualify, the list ends up empty.
					int posX = productIdPosList[i][0];
					int posY = productIdPosList[i][1];
					
					if(posX != -1 && posY != -1){
						// ブロックを取得
						Block b = GetBlockPos(posX, posY);
						
						if(!b.hutiForce_){
							// ブロックのフチの強制実行ではなかったら、入り口の候補から排除
							productIdPosList[i][0] = -1;
							productIdPosList[i][1] = -1;
						}
					}
				}
			
				// ブロックのフチの強制実行の場所の動物の配置OK候補を配列に取得する
				int[][] productIdPosList2 = JTool.MakeArray<int[][]>(new int[]{500, 2});
				
				for(i=0; i<500; i++){
					for(j=0; j<2; j++){
						productIdPosList2[i][j] = -1;
					}
				}
				int productIdListIdx2 = 0;
				
				// ブロックのフチの強制実行の件数を数える
				for(i=0; i<500; i++){
					int posX = productIdPosList[i][0];
					int posY = productIdPosList[i][1];
					
					if(posX != -1 && posY != -1){
						if(!canSetChip_[posX][posY]){
							continue;
						}
						
						Block b = GetBlockPos(posX, posY);
						if(b.hutiForce_){
							productIdPosList2[productIdListIdx2][0] = posX;
							productIdPosList2[productIdListIdx2][1] = posY;
							
							productIdListIdx2++;
						}
					}
				}
				
				productIdListIdx = productIdListIdx2;
				
				for(i=0; i<500; i++){
					for(j=0; j<2; j++){
						productIdPosList[i][j] = productIdPosList2[i][j];
					}
				}
			}

			
			
			// 置ける場所がない時は、最初の候補のエリア種別を使う
			if(areaKind == -1 && productIdListIdx > 0){
				// When no settable cell was found, the first candidate's kind is used for the
				// animal maximum below. After this, a real tKind with no candidates shows talk
				// 10500 and calls SubEntranceFee with SubForm.nowSummonAnimal_'s entrance fee.
				areaKind = GetAreaKind(productIdPosList[0][0], productIdPosList[0][1]);
			}
			
			// 出力数の数をみて、処理を変更
			// 動物モデルを出力出来ない場合
			if(tKind != -1 && productIdListIdx == 0){
				
				// 動物が入らなかったというメッセージ
				MakeTalkForm2(10500);
				
				// 入り口の動物がだめだったら、入場料金が敷かれる
				SubEntranceFee(SubForm.nowSummonAnimal_.entranceFee_);
			}else
			if(tKind != -1 && productIdListIdx > 0)
			{
				// 動物の種類によって、入り口を決定する
				// 入り口を決める
				int useIdx = AppData.Random(productIdListIdx);
				// The entrance is a candidate picked by index AppData.Random(productIdListIdx).
				int[] useArea = productIdPosList[useIdx];
				
				// エリアが適正であるか。
				
				Boolean animalAmountFlg = false;
				
				// 存在するエリアIdか調べる
				Boolean animalAmountAddFlg = true;
				
				// areaAnimalAmount_ holds [productId, count] pairs. A matching entry at or above
				// the area's GetAnimalMax stops the spawn, and one below it has its count raised
				// by one. An id without an entry gets [productId, 1].
				for(i=0; i<areaAnimalAmount_.Size(); i++){
					int[] a = areaAnimalAmount_.ElementAt(i);
					
					if(a[0] == productId) {
						Assets.Scripts.data.Area xArea = AppData.GetTargetArea(areaKind);
						
						if(a[1] >= xArea.GetAnimalMax()){
							// エリアの最大数を超えていたら、動物のモデルは出てこない
							animalAmountAddFlg = false;
							break;
						}
					}
					
					// 見つかったら、値を加算
					if(a[0] == productId){
						// tmp is the stored array itself, so tmp[1]++ already updates the entry.
						// Adding at i and removing at i+1 leaves the list with the same contents.
						int[] tmp = areaAnimalAmount_.ElementAt(i);
						tmp[1]++;
						areaAnimalAmount_.Add(i, tmp);
						areaAnimalAmount_.RemoveElementAt(i+1);
						
						// 動物の数は増やさない
						animalAmountAddFlg = false;
						
						animalAmountFlg = true;
						break;
					}
				}
				
				if(animalAmountAddFlg){
					// 生産Idが見つからなかったら、値を追加する
					int[] temp = new int[2];
					temp[0] = productId;
					temp[1] = 1;
					areaAnimalAmount_.AddElement(temp);
					
					animalAmountFlg = true;
				}
				
				// 生産ＩＤを登録を許されたら、動物を作る
				if(animalAmountFlg){
					// The animal starts at the chosen candidate cell, and the total and per-kind
					// counters each rise by one.
					MakeAnimal(tKind, useArea[0], useArea[1], true, productId);
					
					// 動物総数を１上げる
					animalAmountSum_ ++;
					// 動物の種類カウントを上げる
					allAnimalAmountList_[tKind] ++;
					
					// そのエリアにある動物の数を取得
					int containAnimal = 0;
					// エリアの載せられる動物の数を取得
					int canSetAnimal = 0;

					// エリアの最大動物を取得
					Assets.Scripts.data.Area area = AppData.GetTargetArea(areaKind);
					canSetAnimal = area.GetAnimalMax();
					
					int genreatedAnimalKind = productId;
					// 検索
					for(i=0; i<areaAnimalAmount_.Size(); i++){
						int[] detail = areaAnimalAmount_.ElementAt(i);
						
						// 見つかった時
						if(genreatedAnimalKind == detail[0]){
							containAnimal = detail[1];
							break;
						}
					}
					
					// 動物の数の最大数が合致する時は、OKアイコンを消す
					if(containAnimal > 0 && canSetAnimal > 0){
						// Example: with a maximum of 3 and a count of 2 before the call, the count
						// becomes 3, the animal is made and the OK icon is deleted. The next call
						// finds 3 >= 3 and makes nothing.
						if(containAnimal >= canSetAnimal)
						{
							// OKアイコンを消す
							DeleteAnimalOKIcon(productId);
						}
					}
				}
			}
			
			// The log line runs on every call, including when tKind is -1 or no animal was made.
			bririlin.unity.util.Log.Print("動物召喚 productId : " + productId + " tKind : " + tKind);
		}
	}
}
