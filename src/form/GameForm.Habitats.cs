/*
 * Habitat, placement and unlock logic for the main game form, working over 60 by 60 grids where
 * each cell carries a habitat product id, an area kind, keep-out and settable flags and a wood
 * effect. A habitat's parameter row decides which animals may arrive, and one of them is picked at
 * random; water cells of a habitat receive spawned creatures. CulcSetablePos or
 * CheckRoadSetablePos fill settableMap_ before GetSettableMap reads it, and DrawAreaCommand
 * appends touch rectangles to areaMenuTouchList_ that GetTouchAreaMenuVal later hit-tests. Unlock
 * conditions use lock kinds 0 to 8: CheckAchieveLock tests them, the GetLock string methods
 * describe them and UseUnlockNeed pays them. Start positions, the sight total and the wood map are
 * static state shared by these calls.
 */
using UnityEngine;
using java.util;
using bririlin.unity.attr;
using bririlin.unity.util;
using bririlin.unity.ui;
using data;
using game;
using Method = bririlin.unity.attr.Method;
using Graphics = bririlin.unity.ui.Graphics;
using Assets.Scripts.data;
using main;
namespace form
{
    public partial class GameForm : MyFormBase
    {
        // 生息地にやって来る生き物のIDを決める
        public static int SeekNowComeAnimalTagId(int areaProductId)
        {
            //全パラメーター
            int [] areaParam = new int[11];
            
            // Finds the parameter row whose slot 0 equals areaProductId and keeps every animal
            // whose six parameters all stay within that row's limits. It then sorts those animals
            // by rarity and returns one at random, or -1 when the habitat is unknown or no animal
            // fits.
            int i;
            for(i=0; i<11; i++)
            {
                // Placeholder row: when allAreaParam_ is empty it stays in place, and the -1 in
                // slot 0 makes the method return -1.
                areaParam[i] = -1;
            }

            //みつけた生息地
            for(i=0; i<allAreaParam_.Size(); i++)
            {
                // Each step replaces areaParam with the stored row itself, so the row read after
                // the loop is the one the loop stopped on.
                areaParam = allAreaParam_.ElementAt(i);
                if(areaParam[0] == areaProductId){
                    break;
                }
            }

            // 生息地のパラメータが無い
            if(areaParam[0]==-1)
            {
                return -1;
            }
            
            int animalId = -1;

            // Parallel arrays sized to the whole animal table: RareArray holds a rarity and
            // AnimalArray the id at the same index, with -1 marking an unused slot.
            int [] RareArray = new int[main.AppData.animalData_.Length];
            int [] AnimalArray = new int[main.AppData.animalData_.Length];
            for(i=0; i<main.AppData.animalData_.Length; i++)
            {
                RareArray[i] = -1;
                AnimalArray[i] = -1;
            }
            int brightLimit;
            int natureLimit;
            int cleanLimit;
            int comfortLimit;
            int funLimit;
            int sportLimit;
            
            // Bright and clean limits are fixed at 0, so any animal with a positive bright or
            // clean value never qualifies. The other four limits come from slots 4 (nature), 6
            // (comfort), 5 (fun) and 3 (sport) of the habitat row.
            brightLimit = 0;
            natureLimit = areaParam[4];
            cleanLimit = 0;
            comfortLimit = areaParam[6];
            funLimit = areaParam[5];
            sportLimit = areaParam[3];
            
            int matchNum;
            matchNum = 0;

            for(i=0; i<main.AppData.animalData_.Length; i++)
            {
                Animal a2 = main.AppData.animalData_[i];
                // An animal qualifies only if every parameter is at or below its limit; a single
                // value above its limit skips the animal.
                if(brightLimit < a2.paramBright_)continue;
                if(natureLimit < a2.paramNature_)continue;
                if(cleanLimit < a2.paramClean_)continue; 
                if(comfortLimit < a2.paramComfort_)continue; 
                if(funLimit < a2.paramFun_)continue; 
                if(sportLimit < a2.paramSport_)continue; 
                
                //ここまで着けば収容可能
                int j;
                // Each match goes into the first slot still holding -1. Slots fill in order, so
                // the matches occupy indexes 0 to matchNum-1.
                for(j=0; j<main.AppData.animalData_.Length; j++)
                {
                    //すべての欄で埋まっていない部分を探す
                    if(RareArray[j] == -1)
                    {
                        //空いている場合は生き物のレア度を取得
                        RareArray[j] = a2.rare_;
                        AnimalArray[j] = a2.id_;
                        matchNum ++;
                        break;
                    }
                }
                
            }

            // ここでレア度の高い順に並び替えておく
            int k, z;
            // Bubble sort into descending rarity, swapping the ids alongside so each id stays
            // paired with its rarity. Example: rarities 1, 3, 2 followed by -1 slots become 3, 2,
            // 1, -1, and the unused -1 slots sink behind rarities of 0 or more.
            for(k=0; k<RareArray.Length; k++)
            {
                for(z=RareArray.Length-1; z>k; z--)
                {
                    if(RareArray[z]>RareArray[z-1])
                    {
                        int tmp = RareArray[z];
                        RareArray[z] = RareArray[z-1];
                        RareArray[z-1] = tmp;

                        tmp = AnimalArray[z];
                        AnimalArray[z] = AnimalArray[z-1];
                        AnimalArray[z-1] = tmp;
                    }
                }
            }

            // No animal qualified, so nothing comes.
            if(matchNum == 0)
            {
                return -1;
            }

            // The sort keeps the matches at the front, so an index below matchNum drawn with
            // main.AppData.Random(matchNum) lands on a qualifying animal; the rarity order only
            // decides which animal sits at which index.
            animalId = AnimalArray[main.AppData.Random(matchNum)];

            return animalId;

        }

        public void MakeFishToArea(int productId)
        {
            // Spawns one creature on a water cell of the habitat with this product id. It collects
            // the candidate cells, derives the creature kind from water quality, then places a new
            // Animal at a random candidate.
            int n;
            int m;
            int i;
            int yudeSa, SousetsuSa;
            Block targetChip;
            Animal animalData;
            
            //マス目数分ループ
            for(n=0; n<100; n++)
            {
                for(m=0; m<2; m++)
                {
                    // All 100 rows are reset to -1 so rows left over from an earlier call cannot
                    // be taken as candidates.
                    tempFishArea_[n][m] = -1;
                }
            }
            
            i = 0;
            // Scans the whole 60 by 60 grid; i counts the candidate cells and is also the next
            // free row of tempFishArea_.
            for(yudeSa = 0; yudeSa<60; yudeSa++)
            {
                for(SousetsuSa = 0; SousetsuSa<60; SousetsuSa++)
                {
                    if(GetAreaProductId(yudeSa, SousetsuSa)==productId)
                    {
                        targetChip = GetBlockPos(yudeSa, SousetsuSa);
    
                        // Only cells of this habitat whose water amount is above 10 become spawn
                        // candidates.
                        if(GetPointWaterAmount(yudeSa, SousetsuSa) > 10)
                        {
                            tempFishArea_[i][0] = yudeSa;
                            tempFishArea_[i][1] = SousetsuSa;
                            i++;
                        }
                    }
                }
            }

            int quality;
            int animalKind; // 生物の種類
            
            //水質を計算
            quality = CulcWaterQua();
            
            //生物の種類を、出現テーブルから求める
            animalKind = GetCulcFishKind(quality);
            
            // GetCulcFishKind gives -1 when no kind applies, and then nothing spawns.
            if(animalKind!=-1)
            {
                //出現マス目をランダムに決定
                int rndProb = main.AppData.Random(i);
                
                int [] pos = tempFishArea_[rndProb];
                
                //probから、ポジションを決定
                int _x, _y;
                _x = pos[0];
                _y = pos[1];
                
                // A row still at -1 from the reset holds no recorded cell, so no creature is
                // placed.
                if(_x==-1 || _y==-1)
                {
                    return;
                }
                //決定場所に、生き物を召喚
                animalData = new Animal(animalKind, _x, _y, depthMap_[_x][_y], (Chip)null);
                animalData.areaProductId_ = productId;
                allAnimal_.AddElement(animalData);
            }
            
        }

        public static void SetExEventFlagTrue(int id)
        {
            // Ids for these flags start at 10000, so id 10003 sets ExEventFlag_[3].
            int offsetId = id-10000;
            ExEventFlag_[offsetId] = true;
        }

        public void InitCameraAutoScroll()
        {
            // Clearing the remaining distance and the step on both axes stops any scroll that
            // CameraAutoScroll would otherwise continue.
            scrollCamX_ = 0;
            scrollCamY_ = 0;
            scrollValX_ = 0;
            scrollValY_ = 0;
        }

        public void CameraAutoScroll()
        {
            // Moves the camera one step per call while auto-scroll is on. On each axis the step
            // scrollValX_ or scrollValY_ is subtracted from the remaining amount, and the
            // remainder itself, scaled by the zoom, is the offset applied to the camera.
            if(cameraAutoScrollOn_==false)
            {
                return;
            }

            double add_x, add_y;
            bool flagScrollX, flagScrollY;

            add_x = 0;
            add_y = 0;

            flagScrollX = false;
            flagScrollY = false;

            double scrollCamXPas;
            double scrollCamYPas;

            scrollCamXPas = 0;
            scrollCamYPas = 0;

            // Both branches subtract the step the same way and differ only in sign handling, so
            // scrollCamXPas ends as the absolute remainder. Example: a remainder of 10 with step 3
            // leaves 7, giving add_x 7 and scrollCamXPas 7; a remainder of 2 with step 3 leaves -1
            // and scrollCamXPas 1.
            if(scrollCamX_ >= scrollValX_)
            {
                scrollCamX_ -= scrollValX_;
                add_x = scrollCamX_;
                scrollCamXPas = scrollCamX_;
            }
            else if(scrollCamX_ <= scrollValX_)
            {
                scrollCamX_ -= scrollValX_;
                add_x = scrollCamX_;
                scrollCamXPas = -scrollCamX_;
            }
            // Once the remainder is within 0.5 of zero the axis is finished, and both its
            // remainder and its step are zeroed.
            if(scrollCamXPas < 0.5)
            {
                scrollCamX_ = 0;
                scrollValX_ = 0;
            }
            
            if(scrollCamY_ >= scrollValY_)
            {
                scrollCamY_ -= scrollValY_;
                add_y = scrollCamY_;
                scrollCamYPas = scrollCamY_;
            }
            else if(scrollCamY_ <= scrollValY_)
            {
                scrollCamY_ -= scrollValY_;
                add_y = scrollCamY_;
                scrollCamYPas = -scrollCamY_;
            }
            if(scrollCamYPas < 0.5)
            {
                scrollCamY_ = 0;
                scrollValY_ = 0;
            }
            

            // Converts the offset to screen units, using scale_ as a percentage: at scale_ 50 the
            // factor is 2, so a remainder of 7 moves the camera by 14.
            add_x *= 100f / scale_;
            add_y *= 100f / scale_;

            // The camera moves only when no area, chip or road is being placed and both axes still
            // have a nonzero remainder. After either axis reaches zero the camera no longer moves,
            // even while the other axis has a remainder. Positions are truncated to int.
            if( nowSetArea_==-1 && nowSetChip_==null && nowSetRoadKind_==-1 &&
                scrollCamY_!=0 && scrollCamX_!=0)
            {
                SetCameraPosition((int)(camX_ - add_x), (int)(camY_ - add_y));
            }
            
        }

        // グループで指定して開放
        public static void OpenChipSet(int groupId)
        {
            int i;
            // For each chip whose openGroup_ matches, the chip's index in chipData_ is the id
            // handed to SetDiscoverChip.
            for(i=0; i<main.AppData.chipData_.Length; i++)
            {
                Chip t = main.AppData.chipData_[i];
                if(t.openGroup_ == groupId)
                {
                    SetDiscoverChip(i);
                }
            }
        }
        
        public static bool[] GetOpenChipSet(int groupId)
        {
            // Indexed by chip index like chipData_, so chipData_ must hold no more than
            // KIND_CHIP_ALL entries. Indexes past chipData_.Length keep the default false.
            bool[] setable = new bool[data.Chip.KIND_CHIP_ALL];
            
            int i;
            for(i=0; i<main.AppData.chipData_.Length; i++)
            {
                Chip t = main.AppData.chipData_[i];
                if(t.openGroup_ == groupId)
                {
                    setable[i] = true;
                }
                else
                {
                    setable[i] = false;
                }
            }
            return setable;
        }

        public static void OpenAreaSet(int groupId)
        {
            int i;
            // Same group scan as OpenChipSet, run over areaData_, passing each matching area's
            // index to SetDiscoverArea.
            for(i=0; i<main.AppData.areaData_.Length; i++)
            {
                Assets.Scripts.data.Area a = main.AppData.areaData_[i];
                if(a.openGroup_ == groupId)
                {
                    SetDiscoverArea(i);
                }
            }
        }

        public static void InitReserveBlock()
        {
            // -1 in every field marks that no block position is reserved; SetReserveBlock tests
            // only the X field.
            reservePlaceBlockX_ = -1;
            reservePlaceBlockY_ = -1;
            reservePlaceBlockZ_ = -1;
            reservePlaceBlockArrayX_ = -1;
            reservePlaceBlockArrayY_ = -1;
            reservePlaceBlockArrayZ_ = -1;
        }
        
        public static void SetReserveBlock()
        {
            // Without a reservation, placeBlock_ is left as it is.
            if(reservePlaceBlockX_==-1)
            {
                return;
            }
            // A new Block replaces placeBlock_ rather than editing the current one. It takes the
            // reserved positions as floats and the reserved array indexes as ints.
            placeBlock_ = new Block();
            placeBlock_.x_ = (float)reservePlaceBlockX_;
            placeBlock_.y_ = (float)reservePlaceBlockY_;
            placeBlock_.z_ = (float)reservePlaceBlockZ_;
            placeBlock_.arrayX_ = reservePlaceBlockArrayX_;
            placeBlock_.arrayY_ = reservePlaceBlockArrayY_;
            placeBlock_.arrayZ_ = reservePlaceBlockArrayZ_;
        }

        public void SetAreaStartPosProductId(int productId, int x, int y)
        {
            // Entries are [productId, x, y] and are appended without looking for an existing one.
            // A repeated product id therefore adds a second entry that lookups never reach,
            // because they stop at the first match.
            int [] ary = new int[3];
            ary[0] = productId;
            ary[1] = x;
            ary[2] = y;
            areaStartPos_.AddElement(ary);
        }
         
        public static int[] GetAreaStartPosFromProductId(int productId)
        {
            // Returns a new [x, y] array copied from the first entry matching productId. When no
            // entry matches, the result is [0, 0] from the array's default values.
            int[] pos = new int[2];
            
            int i;
            for(i=0; i<areaStartPos_.Size(); i++)
            {
                int[] p;
                p = areaStartPos_.ElementAt(i);
                
                if(p[0] == productId)
                {
                    pos[0] = p[1];
                    pos[1] = p[2];
                    break;
                }
            }
            return pos;
        }
        
        public void DeleteAreaStartPosFromProductId(int productId)
        {
            int[] pos = new int[2];
            
            int i;
            // Removes only the first entry for productId and returns at once, so the loop never
            // carries on over indexes shifted by the removal.
            for(i=0; i<areaStartPos_.Size(); i++)
            {
                int[] p;
                p = areaStartPos_.ElementAt(i);
                
                if(p[0] == productId)
                {
                    areaStartPos_.RemoveElementAt(i);
                    return;
                }
            }
        }
        
        // ProductIDから、その生息地の AreaKind を取得して来る
        public static int GetAreaKindFromProductId(int productId)
        {
            int x, y;
            // Scans x then y and returns the area kind of the first cell carrying productId, so
            // that one cell stands for the whole habitat. Returns -1 when no cell carries the id.
            for(x=0; x<60; x++)
            {
                for(y=0; y<60; y++)
                {
                    int tmpP = GetAreaProductId(x, y);
                    if(tmpP==productId)
                    {
                        return GetAreaKind(x, y);
                    }
                }
            }
            return -1;
        }

        public void DrawAreaCommand(Graphics g, int camX, int camY)
        {
            // Draws the animal-count icon above the habitat under the cursor and registers its
            // touch rectangle. The areaProductId field is reset first, so it stays -1 whenever the
            // icon is not shown.
            areaProductId = -1;

            //チップ配置状態のときは表示しない。
            if( nowSetRoadKind_!=-1 )
            {
                return;
            }

            //地面にマウスが乗っていない時も表示しない。
            if(placeBlock_==null)
            {
                return;
            }

            //メニューを開いているとき同様表示しない。
            if(menuMode_==1)
            {
                return;
            }

            // The habitat is looked up from the hovered placeBlock_ cell, with its coordinates
            // truncated to grid indexes.
            areaProductId = GetAreaProductId((int)placeBlock_.x_, (int)placeBlock_.y_);

            //生息地コードが-1の場合も表示しない。
            if(areaProductId==-1)
            {
                return;
            }

            int[] areaStartPos = GetAreaStartPosFromProductId(areaProductId);
            int S_sx_;
            int S_sy_;

            // The menu is anchored at the habitat's stored start position; an unknown product id
            // gives [0, 0].
            S_sx_ = areaStartPos[0];
            S_sy_ = areaStartPos[1];

            //生息地種類
            int areaKind;
            areaKind = areaKind_[(int)placeBlock_.x_][(int)placeBlock_.y_];

            Assets.Scripts.data.Area areaData;
            areaData = main.AppData.GetTargetArea(areaKind);

            int[] size = areaData.GetSize();
            
            int size_w;
            int size_h;
            
            size_w = size[0];
            size_h = size[1];

            int menu_x;
            int menu_y;
            menu_x = S_sx_ + SAVE_DATA_EX_GAMESPEED;
            menu_y = S_sy_ + 6;

            // Shifts the anchor sideways by half of the width minus height, in 28-pixel units, and
            // raises it by the two sizes minus one each. Example: a 3 by 1 area moves right by
            // (3-1)*28/2 = 28.
            menu_x += (size_w-size_h)*28/2;
            menu_y -= (size_w-1+size_h-1)*SAVE_DATA_EX_SUMMON_ANIMAL_SELECT/2;
            // Set before the full-habitat check, so the summon form knows this habitat even when
            // the icon is then hidden.
            SubForm.nowSummonAreaProductId_ = areaProductId;

            int animalNum = 0;
            int animalMax = 0;
            //現在の生き物の数
            int hitLoop;
            // areaAnimalAmount_ holds [productId, count] pairs; a habitat without an entry counts
            // as having 0 animals.
            for(hitLoop = 0; hitLoop<areaAnimalAmount_.Size(); hitLoop++)
            {
                int [] tmp;
                tmp = areaAnimalAmount_.ElementAt(hitLoop);
                if(areaProductId==tmp[0])
                {
                    animalNum = tmp[1]; // productIdが一致したら、その現在数の数値を変化
                    break;
                }
            }

            animalMax = areaData.GetAnimalMax();

            // A full habitat shows no icon and gets no touch rectangle.
            if(animalNum>0 && animalMax>0 && animalNum>= animalMax)
            {
                return;
            }
            
            // A habitat whose animal maximum is 0 draws nothing.
            if(animalMax>0)
            {
                int drawDepth;
                int posX;
                int posY;
                
                drawDepth = 999;
                posX = menu_x-camX ;
                posY = menu_y-camY -30;
                        
                // The icon is placed relative to the camera, 30 pixels higher, at depth 999, with
                // the current and maximum animal counts.
                apdat_.InsertGameObject(28, 0, drawDepth, animalNum, animalMax, posX, posY);
                
                int layoutX;
                int layoutY;
                int layoutW;
                int layoutH;
                
                // Computes the touch rectangle in scaled units, treating scale_ as a percentage:
                // at scale_ 50 the 52-pixel side becomes 26.
                layoutX  = (posX-SAVE_DATA_EX_18)*(scale_)/100;
                layoutY  = (posY+SAVE_DATA_EX_18)*(scale_)/100;
                layoutW = 52*scale_/100;
                layoutH = 52*scale_/100;
                
                int[] layout = new int[5];
                
                layout[0] = layoutX;
                layout[1] = layoutY;
                layout[2] = layoutW;
                layout[3] = layoutH;
                
                // Slot 4 is the value GetTouchAreaMenuVal returns when this rectangle is hit.
                layout[4] = 0;
                
                // A rectangle is appended every time the icon is drawn.
                areaMenuTouchList_.AddElement(layout);
            }
            
 
        }
        
        
        public int GetTouchAreaMenuVal(int touchX, int touchY)
        {
            // Returns slot 4 of the first stored rectangle that contains the touch, or -1. A
            // rectangle spans lo[0] to lo[0]+lo[2] across and lo[1]-lo[3] up to lo[1] vertically,
            // edges included. Example: [10, 60, 26, 26, 0] accepts x from 10 to 36 and y from 34
            // to 60.
            int i;
            int retval;
            retval = -1;
            for(i=0; i<areaMenuTouchList_.Size(); i++)
            {
                int[] lo;
                lo = areaMenuTouchList_.ElementAt(i);
                
                int limitLeft;
                int limitRight;
                int limitTop;
                int limitBottom;
                limitLeft = lo[0];
                limitRight = lo[0]+lo[2];
                limitBottom = lo[1]-lo[3];
                limitTop= lo[1];
                
                if( touchX>=limitLeft && touchX<=limitRight &&
                    touchY>=limitBottom && touchY<=limitTop)
                {
                    retval = lo[4];
                    break;
                }
            }
            
            return retval;
        }

        public int[] GetTargetAreaSize(int areaId)
        {
            // Copies the width and height of an area kind from the area table into a new
            // two-element array.
            int[] rval = new int[2];
            Assets.Scripts.data.Area p = main.AppData.GetTargetArea(areaId);
            rval[0] = p.sizeW_;
            rval[1] = p.sizeH_;
            return rval;
        }

        public static void InitKeepOut()
        {
            int i, j;
            // Clears the keep-out flag on all 3600 cells.
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    keepOutArea_[i][j] = false;
                }
            }
        }
        
        public void SetKeepOut(bool val, int x, int y)
        {
            // Unlike IsKeepOut, this method catches no exception, so an index outside the array
            // throws.
            keepOutArea_[x][y] = val;
        }
        
        public static bool IsKeepOut(int x, int y)
        {
            bool retBool;
            // Starts at true and keeps that value when the index throws, so any cell outside the
            // grid reads as keep-out. GetLookingArea relies on this to treat the map edge like a
            // keep-out neighbour.
            retBool = true;
            try
            {
                retBool = keepOutArea_[x][y];
            }
            catch (System.Exception)
            {
            }
            
            return retBool;
        }
        
        public static int[] GetLookingArea(int productId)
        {
            int[] seekPos = new int[2];
            // Collects every cell of the habitat that is not keep-out but touches a keep-out cell
            // or the grid edge on one of its four sides. It then returns one of those cells,
            // chosen with main.AppData.Random.
            Vector<int[]> targetPos = new Vector<int[]>();
            
            //まず見える位置を探す
            int yudeSa;
            int Sousetsu;
            
            //productIdが同じマス
            for(yudeSa=0; yudeSa<60; yudeSa++)
            {
                for(Sousetsu=0; Sousetsu<60; Sousetsu++)
                {
                    if(GetAreaProductId(yudeSa, Sousetsu) == productId && IsKeepOut(yudeSa, Sousetsu) == false)
                    {
                        if(IsKeepOut(yudeSa-1, Sousetsu) == true || IsKeepOut(yudeSa+1, Sousetsu) == true ||
                            IsKeepOut(yudeSa, Sousetsu-1) == true || IsKeepOut(yudeSa, Sousetsu+1) == true)
                        {
                            int[] ary = new int[2];
                            ary[0] = yudeSa;
                            ary[1] = Sousetsu;
                            targetPos.AddElement(ary);
                        }
                    }
                }
            }
            
            int targetPosNum;
            
            targetPosNum = targetPos.Size();
            // The result is the stored [x, y] pair of the chosen cell.
            seekPos = targetPos.ElementAt(main.AppData.Random(targetPosNum));
            
            return seekPos;
        }
        
        public bool GetSettableMap(int x, int y)
        {
            // setHakkutuArea_ is cleared on every call. It is set only when the cell's area kind
            // equals SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, which also makes the cell unsettable.
            setHakkutuArea_=false;
            if(GetAreaKind(x, y)==SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
            {
                setHakkutuArea_ = true;
                return false;
            }
            
            // Otherwise the answer is the cached value written by CulcSetablePos,
            // CheckRoadSetablePos or SetAllSettablePos, so one of them must run first.
            return settableMap_[x][y];
        }
        
        public static void CulcSetablePos()
        {
            // Rebuilds settableMap_ for chip placement, but only while menuMode_ is 1 and
            // buildSelect_ is nonzero; otherwise the previous map stays.
            if(menuMode_!=1 || buildSelect_==0)
            {
                return;
            }
            // These two flags cover the whole grid: each turns true if any cell is blocked by the
            // feeding or play rule below, and stays false otherwise.
            setOnlyEat_ = false;
            setOnlyPlay_ = false;
            int i, j;
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    bool flag;
                    flag = true;
                    
                    // Rows 55 to 59 never accept placement.
                    if(j>=55)
                    {
                        flag = false;
                    }

                    // Tab 6 follows canSetChip_, tab 2 refuses road cells, and tabs 0 and 1 need a
                    // habitat cell without a road.
                    if(tabChipSelect_== 6 && canSetChip_[i][j] == false)
                    {
                        flag = false;
                    } 
                    //道なら置けない
                    if(tabChipSelect_== 2 && GetRoadMap(i, j) != -1) 
                    {
                        flag = false;
                    } 
                    
                    if(tabChipSelect_ == 0 || tabChipSelect_ == 1)
                    {
                        if(GetAreaProductId(i, j) == -1)
                        {
                            //生息地の無い場所には配置できないので赤になる
                            flag = false;
                        }
                        if(GetRoadMap(i, j) != -1)
                        {
                            //道があったら配置できない
                            flag = false;
                        }
                    }

                    // While a chip is held, a feeding chip is refused on areas whose IsEat is
                    // false and a play chip on areas whose IsPlay is false. A cell whose area
                    // lookup gives null skips both tests.
                    if(nowSetChip_!=null)
                    {
                        Assets.Scripts.data.Area area;
                        area = main.AppData.GetTargetArea(GetAreaKind(i, j));

                        // チップデータの中にある、餌設置可能、遊び台設置可能が正、現在の土地が餌やり可能、遊び可能のどちらか一つが否

                        // 現在見ているチップが餌を置けて、現在チップが置けないなら置けない
                        if(nowSetChip_.eatFlag_==true && area!=null && area.IsEat()==false)
                        {
                            flag = false;
                            setOnlyEat_ = true;
                        }

                        // 現在見ているチップが遊べて、現在チップが置けないなら置けない
                        if(nowSetChip_.playMachine_==true && area!=null && area.IsPlay()==false)
                        {
                            flag = false;
                            setOnlyPlay_ = true;
                        }
                    }

                    // For tabs 0, 1 and 2, a habitat cell is refused when any of its four
                    // neighbours has another product id or lies off the grid, so only interior
                    // cells stay settable; in a 3 by 3 habitat only the centre cell qualifies.
                    // Despite its name, sameArea turns true when a neighbour differs.
                    if(tabChipSelect_ == 0 || tabChipSelect_ ==1 || tabChipSelect_== 2)
                    {
                        int anyPID;
                        anyPID = GetAreaProductId(i, j);
                        if(anyPID>=0)
                        {
                            bool sameArea;
                            sameArea = false;
                            //隣のマス目が別の生息地か、マップの端なら配置できない
                            if(!sameArea && i+1<60){
                                if(GetAreaProductId(i+1, j)!=anyPID)
                                sameArea = true;
                            }
                            if(!sameArea && i-1>=0){
                                if(GetAreaProductId(i-1, j)!=anyPID)
                                    sameArea = true;
                            }
                            if(!sameArea && j+1<60){
                                if(GetAreaProductId(i, j+1)!=anyPID)
                                    sameArea = true;
                            }
                            if(!sameArea && j-1>=0){
                                if(GetAreaProductId(i, j-1)!=anyPID)
                                    sameArea = true;
                            }
                            
                            // The first four checks look only at neighbours inside the grid; these
                            // four catch cells on the grid border.
                            if(!sameArea && i+1>=60){sameArea = true;}
                            if(!sameArea && i-1< 0){sameArea = true;}
                            if(!sameArea && j+1>=60){sameArea = true;}
                            if(!sameArea && j-1< 0){sameArea = true;}
                            
                            if(sameArea){flag = false;}
                        }
                    }

                    // Cells outside a habitat skip the border test and keep whatever the tab
                    // checks decided.
                    settableMap_[i][j] = flag; // 配置できた結果
                }
            }
        }
        
        public static void SetAllSettablePos(bool set)
        {
            // Overwrites all 3600 cached cells with one value.
            int i, j;
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    settableMap_[i][j] = set;
                }
            }
        }
        
        public void CheckRoadSetablePos()
        {
            // Rebuilds settableMap_ for road placement, and does nothing unless a road kind is
            // selected.
            if(nowSetRoadKind_==-1)
            {
                return;
            }
            
            int i, j;
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    bool flag;
                    flag = true;
                    
                    if(j>=55)
                    {
                        flag = false;
                    }
                    
                    Block target;
                    // Each of these blocks the road: a missing block, a negative digCost_, any
                    // habitat on the cell or a false canSetChip_. Rows 55 and up are blocked, as
                    // in chip placement.
                    target = GetBlockPos(i, j);
                    
                    if(target==null)
                    {
                        flag = false;
                    }
                    else
                    {
                        if(target.digCost_<0)
                        {
                            flag = false;
                        }
                        if(GetAreaProductId(i, j)!=-1)
                        {
                            //生息地があったら配置できない
                            flag = false;
                        }
                        if(canSetChip_[i][j] == false)
                        {
                            flag = false;
                        }
                    }

                    settableMap_[i][j] = flag;
                }
            }
        }
        
        public static int GetAllCustomerLvSum()
        {
            int ret_sum;
            ret_sum = 0;
            
            int i;
            game.Human hu;
            // Each entry of allHumansBaseData_ is looked up again through GetTargetHumanBaseData
            // by its id_, and that record's level is added to the sum; an empty list gives 0.
            for(i=0; i<allHumansBaseData_.Size(); i++)
            {
                hu = GetTargetHumanBaseData(allHumansBaseData_.ElementAt(i).id_);
                
                ret_sum += hu.lv_;
            }
            
            return ret_sum;
        }
        
        public static int GetComeableCustomerAmount()
        {
            int retNum;
            retNum = 0;
            
            int i;
            // Counts the indexes of charaComerFlag_ whose value is exactly 100; any other value
            // does not count.
            for(i=0; i<charaComerFlag_.Length; i++)
            {
                if(charaComerFlag_[i]==100)
                {
                    retNum ++;
                }
            }
            
            return retNum;
        }
        public static int GetCustomerAgeAmount(int age)
        {
            int retNum;
            retNum = 0;
            
            Vector<game.Human> comerHumans = new Vector<game.Human>();
            
            comerHumans.RemoveAllElements();
            
            int i;
            // Uses the same value-100 test as GetComeableCustomerAmount, with the flag index
            // serving as the base human id.
            for(i=0; i<charaComerFlag_.Length; i++)
            {
                if(charaComerFlag_[i]==100)
                {
                    comerHumans.AddElement(main.AppData.GetTargetBaseHuman(i));
                }
            }
            
            int boyNum, youngNum, middleNum, oldNum;
            boyNum = 0;
            youngNum = 0;
            middleNum = 0;
            oldNum = 0;
            
            int j;
            game.Human huData;
            // Tallies the four age groups 0 to 3; a human with any other age_ is counted nowhere.
            for(j=0; j<comerHumans.Size(); j++)
            {
                huData = comerHumans.ElementAt(j);
                switch(huData.age_)
                {
                case 0:
                    boyNum ++;
                    break;
                case 1:
                    youngNum ++;
                    break;
                case 2:
                    middleNum ++;
                    break;
                case 3:
                    oldNum ++;
                    break;
                }
            }
            
            // Only the requested group's count is returned; an age outside 0 to 3 returns 0.
            switch(age)
            {
            case 0:
                retNum = boyNum;
                break;
            case 1:
                retNum = youngNum;
                break;
            case 2:
                retNum = middleNum;
                break;
            case 3:
                retNum = oldNum;
                break;
            }
            return retNum;
        }
        
        public void DrawNowMonthStatus(Graphics g)
        {

        }
        public static void DrawNowMonthStatus2(Graphics g)
        {
            // Draws the monthly customer strip: a frame, a title, and three label-and-number pairs
            // for GetMonthSatisfy, GetMonthHeal and GetMonthVisitor. Each number sits 19 pixels
            // right of its label after the shared addx shift, and one pixel lower.
            int sy;
            sy = 25;
            //フレームの描画
            main.AppData.GetInstance().resCom_.DrawSeb(g, 0, 24, 280);
            
            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
            g.SetFont(font9px_);
            g.DrawString("今月のお客ﾃﾞｰﾀ", (float)(3), (float)(sy-1));
            int addx;
            addx = 60;
            g.DrawString("満足", (float)(26+addx), (float)(sy-1));
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthSatisfy(), 47+addx-2, sy);
            g.DrawString("癒し", (float)(81+addx), (float)(sy-1));
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthHeal(),    102+addx-2, sy);
            g.DrawString("来客", (float)(136+addx), (float)(sy-1));
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthVisitor(), 157+addx-2, sy);
            
            // Leaves font12px_ as the active font.
            g.SetFont(font12px_);
        }

        public void DrawNowAreaInfo(Graphics g)
        {
            // Draws the info panel for the habitat under targetBlock_. It is skipped while the
            // menu is open with nothing selected, and while another form is on top.
            if(menuMode_ == 1 && select_ == -1)
            {
                return;
            }
            
            // NGUIメニュー表示時に表示抑止
            if(formMan_.GetTopForm()!=this)
            {
                return;
            }
            
            int oldOx;
            int oldOy;
            // The origin is saved because it may be raised below; every later exit restores it.
            oldOx = g.GetOriginX();
            oldOy = g.GetOriginY();

            if(menuMode_!=0)
            {
                //メニュー表示時は調整
                g.SetOrigin(oldOx, oldOy+GetBottomRaise());
            }

            if(targetBlock_==null)
            {
                g.SetOrigin(oldOx, oldOy);
                return;
            }
            int xPos, yPos;
            xPos = (int)targetBlock_.x_;
            yPos = (int)targetBlock_.y_;
            
            //生息地が無い場合。
            int areaProductId;
            areaProductId = GetAreaProductId(xPos, yPos);

            if(areaProductId==-1)
            {
                g.SetOrigin(oldOx, oldOy);
                return;
            }

            // Cells outside the inner restricted area show no panel.
            if(CheckInnerRestrictArea((int)targetBlock_.x_, (int)targetBlock_.y_)==false)
            {
                g.SetOrigin(oldOx, oldOy);
                return;
            }

            int sy;

            // The panel sits 60 pixels above the bottom of the form.
            sy = height_-60;
            int HH;
            HH = 104;
            
            //フレームの描画
            apdat_.resCom_.DrawSeb(g, 0, sy, HH, 1); // フレーム　シート順1

            int[] p;
            // p is the habitat's parameter row. Slots 3 to 6 are the ones SeekNowComeAnimalTagId
            // reads as limits, and slots 10 and 1 fill the left column.
            p = GetTargetProductIdAreaParam(areaProductId);

            Assets.Scripts.data.Area a;
            a = main.AppData.GetTargetArea(GetAreaKind(xPos, yPos));

            apdat_.resCom_.DrawSeb(g, 7, sy+SAVE_DATA_EX_16, CONTEST_NEW_ALL);
            
            g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
            g.SetFont(font9px_);
            g.DrawString(""+a.GetName(), 2, sy+1);
            
            g.SetFont(font11px_);
            
            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
            g.DrawString("景観", 23, sy+20, 2);
            g.DrawString("品質", 23, sy+41, 2);
            
            g.SetColor(63, SAVE_DATA_EX_GAMESPEED, 226);
            g.DrawString(STATUS_NAME_1, 107, sy+20, 2);
            g.DrawString("自然", 107, sy+41, 2);
            
            g.DrawString("娯楽", 184, sy+20, 2);
            g.DrawString("快適", 184, sy+41, 2);
            
            // Slots 3 and 5 go on the upper row at x 153 and 230, and slots 4 and 6 on the lower
            // row, each beside its label.
            apdat_.DrawNumImage(g, 29, p[3], 153, sy+SAVE_DATA_EX_21, 4);
            apdat_.DrawNumImage(g, 29, p[5], 230, sy+SAVE_DATA_EX_21, 4);
            apdat_.DrawNumImage(g, 29, p[4], 153, sy+42, 4);
            apdat_.DrawNumImage(g, 29, p[6], 230, sy+42, 4);
            
            // Left column: slot 10 on the upper row and slot 1 on the lower.
            apdat_.DrawNumImage(g, 106, p[10], 73, sy+20, 4);
            apdat_.DrawNumImage(g, 106, p[1], 73, sy+41, 4);
            
            // チップを配置中なら、その分の値を足して表示しておく
            if(nowSetChip_!=null)
            {
                // While a chip is being placed, each positive bonus it would add is drawn 9 or 10
                // pixels above the matching habitat value. Bonuses of zero or less are not shown.
                int sPoint, fPoint, naPoint, cPoint, sightPoint, qPoint;
                sPoint = nowSetChip_.GetParamSport_();
                fPoint = nowSetChip_.GetParamFun_();
                naPoint = nowSetChip_.GetParamNature_();
                cPoint = nowSetChip_.GetParamComfort_();
                sightPoint = nowSetChip_.GetHiddenSight();
                qPoint = nowSetChip_.GetQuality();
                
                //背景表示
                int yUpToSoto;
                yUpToSoto = -10;
                if(sPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 153;
                    sy2 = sy+SAVE_DATA_EX_21 + yUpToSoto+1;
                    
                    int ketaSize;
                    ketaSize = GetKeta(sPoint)+1;
                    
                    // The backing plate starts ketaSize*8+1 pixels left of sx, where ketaSize is
                    // one more than GetKeta's result; a GetKeta result of 2 gives a 25-pixel
                    // offset.
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 171, 10);
                    apdat_.DrawNumImage(g, 171, sPoint, sx, sy2, 4);
                }
                
                if(fPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 230;
                    sy2 = sy+SAVE_DATA_EX_21 + yUpToSoto+1;
                    
                    int ketaSize;
                    ketaSize = GetKeta(fPoint)+1;
                    
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 171, 10);
                    apdat_.DrawNumImage(g, 171, fPoint, sx, sy2, 4);
                }
                
                if(naPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 153;
                    sy2 = sy+42 + yUpToSoto+1;
                    
                    int ketaSize;
                    ketaSize = GetKeta(naPoint)+1;
                    
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 171, 10);
                    apdat_.DrawNumImage(g, 171, naPoint, sx, sy2, 4);
                }
                if(cPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 230;
                    sy2 = sy+42 + yUpToSoto+1;
                    
                    int ketaSize;
                    ketaSize = GetKeta(cPoint)+1;
                    
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 171, 10);
                    apdat_.DrawNumImage(g, 171, cPoint, sx, sy2, 4);
                }
                // Sight and quality bonuses use a different number image and plate height, and sit
                // one pixel higher than the other four bonuses.
                if(sightPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 73;
                    sy2 = sy+20 + yUpToSoto;
                    
                    int ketaSize;
                    ketaSize = GetKeta(sightPoint)+1;
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 163, 11);
                    apdat_.DrawNumImage(g, 163, sightPoint, sx, sy2, 4);
                }
                if(qPoint>0)
                {
                    int sx;
                    int sy2;
                    sx = 73;
                    sy2 = sy+41 + yUpToSoto;
                    
                    int ketaSize;
                    ketaSize = GetKeta(qPoint)+1;
                    apdat_.resCom_.DrawSeb(g, sx-ketaSize*8-1, sy2, 163, 11);
                    apdat_.DrawNumImage(g, 163, qPoint, sx, sy2, 4);
                }
            }

            g.SetFont(font12px_);
            
            // Restores the origin saved at the start.
            g.SetOrigin(oldOx, oldOy);
        }
        public static string GetLockName(int lockKind)
        {
            // Label for a lock kind. Kinds 1 to 4 share one label, and an unknown kind gives an
            // empty string.
            string retStr;
            retStr = string.Empty;
            switch(lockKind)
            {
            case 0:
                retStr = "お金";
                break;
            case 1:
                retStr = "世代";
                break;
            case 2:
                retStr = "世代";
                break;
            case 3:
                retStr = "世代";
                break;
            case 4:
                retStr = "世代";
                break;
            case 5:
                retStr = "お客LV";
                break;
            case 6:
                retStr = "素材";
                break;
            case 7:
                retStr = "掘ﾎﾟｲﾝﾄ";
                break;
            case 8:
                retStr = "ﾒﾀﾞﾙ";
                break;
            default:
                retStr = string.Empty;
                break;
            }
            return retStr;
        }
        public static string GetLockValString(int lockKind, int val, int val2)
        {
            string retStr;
            // Text for a lock's required amount. Kind 0 formats val with comma grouping and the
            // yen suffix, kinds 1 to 4 name the customer age group, kind 6 names the item with id
            // val, and kinds 7 and 8 put val into a points or medal template; val2 is not read.
            retStr = string.Empty;
            
            Item tmpItem;
            switch(lockKind)
            {
            case 0:
                retStr = AppData.CommaSeparate(val)+AppData.YEN_STR_LAN;
                
                break;
            case 1:
                retStr = ("子供客数");
                break;
            case 2:
                retStr = ("若者客数");
                break;
            case 3:
                retStr = ("中年客数");
                break;
            case 4:
                retStr = ("年配客数");
                break;
            case 5:
                retStr = ("お客LV合計");
                break;
            case 6:
                tmpItem = AppData.GetTargetItem(val);
                retStr += tmpItem.GetName();
                break;
            case 7:
                // The points suffix depends on GameDefines.ISForShenHe.
                if(GameDefines.ISForShenHe==false)
                    retStr = StringUtil.Replace("<0>P", ""+val);
                else
                    retStr = StringUtil.Replace("<0>点", ""+val);
                break;
            case 8:
                retStr = StringUtil.Replace(LT("<0>枚"), ""+val);
                break;
            default:
                retStr = string.Empty;
                break;
            }
            return retStr;
        }
        public static string GetLockValPossessString(int lockKind, int val, int val2)
        {
            string retStr;
            // Progress text shown beside a requirement. Kinds 0, 7 and 8, and any unknown kind,
            // give an empty string.
            retStr = string.Empty;
            
            Item tmpItem;
            
            switch(lockKind)
            {
            case 0:
                //ここには無い
                retStr = string.Empty;
                break;
            case 1:
                // val and the current count for age group 0 are joined by a tab and handed to
                // StringUtil.Replace with the two-slot template. Kinds 2 to 4 do the same for age
                // groups 1 to 3.
                retStr = StringUtil.Replace(LT(("<0>人/<1>")), ""+val+"\t"+GetCustomerAgeAmount(0));
                break;
            case 2:
                retStr = StringUtil.Replace(LT(("<0>人/<1>")), ""+val+"\t"+GetCustomerAgeAmount(1));
                break;
            case 3:
                retStr = StringUtil.Replace(LT(("<0>人/<1>")), ""+val+"\t"+GetCustomerAgeAmount(2));
                break;
            case 4:
                retStr = StringUtil.Replace(LT(("<0>人/<1>")), ""+val+"\t"+GetCustomerAgeAmount(3));
                break;
            case 5:
                retStr = StringUtil.Replace(LT("<0>以上/<1>"), ""+val+"\t"+GetAllCustomerLvSum());
                break;
            case 6:
                tmpItem = AppData.GetTargetItem(val);
                // The held count is read by the item's kind_, and val2 is the required count.
                retStr = StringUtil.Replace(LT(("<0>ｺ/<1>ｺ")), ""+haveItemAll_[tmpItem.kind_]+"\t"+val2);
                break;
            case 7:
                retStr = string.Empty;
                break;
            case 8:
                retStr = string.Empty;
                break;
            default:
                retStr = string.Empty;
                break;
            }
            return retStr;
        }
        
        public static bool CheckAchieveLock(int lockKind, int lockVal)
        {
            // Passes -1 as the second value, which only kind 6 reads.
            return CheckAchieveLock(lockKind, lockVal, -1);
        }
        public static bool CheckAchieveLock(int lockKind, int lockVal, int lockVal2)
        {
            // flag stays false for any kind outside 0 to 8, including negative kinds. Every case
            // compares a current total with lockVal using >=: money, customers of age group 0 to
            // 3, total customer level, held count of item lockVal against lockVal2, dig power, and
            // medals.
            bool flag;
            flag = false;
            
            switch(lockKind)
            {
            case 0:
                if(main.AppData.GetInstance().GetMoney()>=lockVal)
                {
                    flag = true;
                }
                break;
            case 1:
                if(GetCustomerAgeAmount(0)>=lockVal)
                {
                    flag = true;
                }
                break;
            case 2:
                if(GetCustomerAgeAmount(1)>=lockVal)
                {
                    flag = true;
                }
                break;
            case 3:
                if(GetCustomerAgeAmount(2)>=lockVal)
                {
                    flag = true;
                }
                break;
            case 4:
                if(GetCustomerAgeAmount(3)>=lockVal)
                {
                    flag = true;
                }
                break;
            case 5:
                if(GetAllCustomerLvSum()>=lockVal)
                {
                    flag = true;
                }
                break;
            case 6:
                if(haveItemAll_[lockVal]>=lockVal2)
                {
                    flag = true;
                }
                break;
            case 7:
                if(GetDigPower()>=lockVal)
                {
                    flag = true;
                }
                break;
            case 8:
                if(GetWanpakuMedal()>=lockVal)
                {
                    flag = true;
                }
                break;
            }
            
            return flag;
        }
        
        public static bool CheckAchieveLockChip(Chip c)
        {
            // Delegates to the chip's own check across all of its lock slots.
            return c.CheckAchieveLockChipAll();
        }
        public static bool CheckAchieveLockArea(Assets.Scripts.data.Area a)
        {
            // Delegates to the area's own check across all of its lock slots.
            return a.CheckAchieveLockAreaAll();
            
        }
        
        public static void UseUnlockNeed(Chip c)
        {
            // The unlock counter for this chip kind is raised before it is read, so the first
            // unlock charges money times 1 and the second times 2; a 500 money lock costs 1500 on
            // the third unlock. All four lock slots are paid with this multiplier, and only the
            // money kind uses it.
            chipUnlockCount_[c.kind_] ++;
            int moneyMul = chipUnlockCount_[c.kind_];
            UseUnlockNeed(c.lock_kind_1_, c.lock_val_1_, c.lock_val_1b_, moneyMul);
            UseUnlockNeed(c.lock_kind_2_, c.lock_val_2_, c.lock_val_2b_, moneyMul);
            UseUnlockNeed(c.lock_kind_3_, c.lock_val_3_, c.lock_val_3b_, moneyMul);
            UseUnlockNeed(c.lock_kind_4_, c.lock_val_4_, c.lock_val_4b_, moneyMul);
        }
        public static void UseUnlockNeed(Assets.Scripts.data.Area a)
        {
            // Areas pay all four lock slots at multiplier 1.
            UseUnlockNeed(a.lock_kind_1_, a.lock_val_1_, a.lock_val_1b_);
            UseUnlockNeed(a.lock_kind_2_, a.lock_val_2_, a.lock_val_2b_);
            UseUnlockNeed(a.lock_kind_3_, a.lock_val_3_, a.lock_val_3b_);
            UseUnlockNeed(a.lock_kind_4_, a.lock_val_4_, a.lock_val_4b_);
        }
        
        public static void UseUnlockNeed(int lockKind, int lockVal, int lockVal2)
        {
            UseUnlockNeed(lockKind, lockVal, lockVal2, 1);
        }
        /// <summary>
        /// Spends what a lock consumes. Negative kinds are empty slots and are skipped; kinds 1 to
        /// 5 are only thresholds and spend nothing.
        /// </summary>
        public static void UseUnlockNeed(int lockKind, int lockVal, int lockVal2, int moneyMul)
        {
            if(lockKind<0)
            {
                return;
            }
            switch(lockKind)
            {
            case 0:
                main.AppData.GetInstance().SubMoney(lockVal*moneyMul);
                break;
            case 6:
                // Passes the item id lockVal and the amount lockVal2 to SubHaveItem.
                SubHaveItem(lockVal, lockVal2);
                break;
            case 7:
                SubDigPoint(lockVal);
                break;
            case 8:
                SubMedal(lockVal);
                break;
            }
        }
        
        public static void CulcAllSightSum()
        {
            // Recomputes the sight total from scratch over x below RESTRICT_AREA_X and y from
            // RESTRICT_AREA_Y to 59. It adds GetHiddenSight for each chip that SeekChipAtPos
            // finds.
            int s;
            s = 0;
            
            int i, j;
            // 現在置かれているチップの中から、見える価値を足す
            for(i=0; i<RESTRICT_AREA_X; i++)
            {
                for(j=RESTRICT_AREA_Y; j<60; j++)
                {
                    Chip pChip;
                    pChip = SeekChipAtPos(i, j);
                   if(pChip!=null)
                   {
                       s += pChip.GetHiddenSight();
                   }
                }
            }
            // Overwrites the total, so any earlier Add or Sub adjustments are replaced.
            allSightSum_ = s;
        }
        
        public static int GetAllSightSum()
        {
            return allSightSum_;
        }
        
        public static void AddAllSightSum(int add)
        {
            // Adjusts the total between full recounts by CulcAllSightSum.
            allSightSum_ += add;
        }
        
        public static void SubAllSightSum(int sub)
        {
            allSightSum_ -= sub;
        }
        
        public static void InitWoodMapAll()
        {
            int i, j;
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    InitWoodMap(i, j);
                }
            }
        }
        
        public static void InitWoodMap(int x, int y)
        {
            int i;
            for(i=0; i<2; i++)
            {
                // Each cell holds [kind, value]; -1 in both slots means no wood effect.
                woodMap_[x][y][i] = -1;
            }
        }
        
        public static void SetWoodMap(int x, int y, int kind, int val)
        {
            // Overwrites both slots of the cell.
            woodMap_[x][y][0] = kind;
            woodMap_[x][y][1] = val;
        }
        
        public static int[] GetWoodMap(int x, int y)
        {
            // Returns the stored array itself, so writing into the result changes the map.
            return woodMap_[x][y];
        }

        public static void FirstSetWoodMap()
        {
            // Stores the wood effect of every wood chip found by GetPosChip. Cells without one
            // keep their previous contents, so InitWoodMapAll must run first for a clean rebuild.
            int i, j;
            for(i=0; i<60; i++)
            {
                for(j=0; j<60; j++)
                {
                    Chip targetChip;
                    targetChip = GetPosChip(i, j);
                    if(targetChip!=null && targetChip.IsWood())
                    {
                        SetWoodMap(i, j, targetChip.woodEffKind_, targetChip.woodEffVal_);
                    }
                }
            }
        }
        
    }
        
}
