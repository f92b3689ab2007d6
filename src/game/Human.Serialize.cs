/*
 * Saves and restores a Human's state to and from a binary stream, and runs per-update bookkeeping
 * for its queued effects, its fukidashi, its liked-animal link and a check that sends it home when
 * its script has nothing left to do. Serialize and Deserialize must stay in lockstep: Deserialize
 * reads exactly the fields Serialize writes, in the same order and widths. The baseData flag
 * chooses between a profile block and a live-state block near the start of the record. After
 * reading, Deserialize overwrites profile fields from GameForm's base data for the same id_ and
 * takes rewards from apdat_. The effect and fukidashi setters feed UpdateEffect and
 * UpdateFukidashi, which count their timers down on each call.
 */
using game;
using data;
using main;
using form;
using java.io;
using java.util;
using bririlin.unity.ui;
using Assets.Scripts.data;
namespace game{
public partial class Human {
/// <summary>
/// Looks up the animal whose product id is likeAnimalProductId_ and stores it in likeAnimal_ in the
/// same step. When none is found the field is left null and the id is kept. When one is found its
/// reserved_ flag is cleared, the link is dropped and the id is set to -1, so a later call finds
/// nothing and does nothing.
/// </summary>
public void  InitLikeAnimal()
{
if ((likeAnimal_ = GameForm.GetAnimalFromProductId(likeAnimalProductId_)) == null)
{
return;
}
likeAnimal_.reserved_ = false;
likeAnimal_ = null;
likeAnimalProductId_ = - 1;
}
/// <summary>
/// Clears all six fire flags, visible and invisible. Serialize writes these same flags, so a
/// cleared aura stays cleared after a save and load.
/// </summary>
public void  EraseAura()
{
fireNowYellow_ = false;
fireNowRed_ = false;
fireNowRainbow_ = false;
fireNowYellowInvisible_ = false;
fireNowRedInvisible_ = false;
fireNowRainbowInvisible_ = false;
}
public void  EraseAura2()
{
}
public void  DrawEffect(Graphics g, int x, int y)
{
if (effect_[0] == int.MaxValue)
{
return ;
}
if (effectWait_[0] > 0 && effectWait_[0] != int.MaxValue)
{
return ;
}
}
/// <summary>
/// effect_, effectValue_, effectFrame_ and effectWait_ are parallel arrays of slots, one effect per
/// index, and int.MaxValue in a slot means empty. Resetting every slot of all four arrays empties
/// the queue, so DrawEffect returns at once and SetEffect fills slot 0 next.
/// </summary>
public void  ClearEffect()
{
for (int i = 0; i < effect_.Length; i++)
{
effect_[i] = int.MaxValue;
effectValue_[i] = int.MaxValue;
effectFrame_[i] = int.MaxValue;
effectWait_[i] = int.MaxValue;
}
}
/// <summary>
/// Only slot 0 is animated, and later slots wait their turn in queue order. Its wait counts down
/// first, then its frame counts down once per call, and the effect ends when the frame drops below
/// 0. Example: SetEffect(e, v, 2) with no wait gives frames 1, 0 and -1 on three calls, and the
/// third call ends it.
/// </summary>
public void  UpdateEffect(bool main_loop)
{
if (effectWait_[0] > 0)
{
effectWait_[0]--;
}
if (effect_[0] != int.MaxValue && effectWait_[0] == 0)
{
effectFrame_[0]--;
if (effectFrame_[0] < 0)
{
// In the main loop the ended effect is removed by shifting slots 1 onward down one place, so the
// next queued effect starts on the following call. Outside the main loop slot 0 is just emptied
// and later slots do not move.
if (main_loop)
{
if (effect_[0] == 1)
{
}
for (int i = 0; i + 1 < effect_.Length; i++)
{
effect_[i] = effect_[i + 1];
effectValue_[i] = effectValue_[i + 1];
effectFrame_[i] = effectFrame_[i + 1];
}

// After the shift the last slot still holds a copy of its neighbour, so it is marked empty to keep
// the queue from repeating an effect.
effect_[effect_.Length - 1] = int.MaxValue;
effectValue_[effectValue_.Length - 1] = int.MaxValue;
effectFrame_[effectFrame_.Length - 1] = int.MaxValue;
}
else
{
effect_[0] = int.MaxValue;
effectValue_[0] = int.MaxValue;
effectFrame_[0] = int.MaxValue;
}
}
}
}
/// <summary>
/// Puts the effect in the first slot that is empty or holds a negative effect id, with no wait.
/// When every slot holds a non-negative effect the call changes nothing, so effects beyond the
/// array length are dropped rather than overwriting older ones.
/// </summary>
public void  SetEffect(int effect, int value, int frame)
{
for (int i = 0; i < effect_.Length; i++)
{
if (effect_[i] != int.MaxValue && effect_[i] >= 0)
{
continue;
}
effect_[i] = effect;
effectValue_[i] = value;
effectFrame_[i] = frame;
effectWait_[i] = 0;
break;
}
}
/// <summary>
/// Uses the same slot search as the three-argument form, but stores wait so the effect's frame
/// count does not start until the wait has been counted down.
/// </summary>
public void  SetEffect(int effect, int value, int frame, int wait)
{
for (int i = 0; i < effect_.Length; i++)
{
if (effect_[i] != int.MaxValue && effect_[i] >= 0)
{
continue;
}
effect_[i] = effect;
effectValue_[i] = value;
effectFrame_[i] = frame;
effectWait_[i] = wait;
break;
}
}

/// <summary>
/// A fukidashi_ of -1 together with an empty fukidashiStr_ means nothing is set, and
/// UpdateFukidashi does no work in that state.
/// </summary>
public void  InitFukidashi()
{
fukidashi_ = - 1;
fukidashiFrame_ = - 1;
fukidashiWait_ = - 1;
fukidashiStr_ = string.Empty;
fukidashiOffX_ = 0;
fukidashiOffY_ = 0;
}
/// <summary>
/// Sets the numbered fukidashi and resets the offsets. Text set earlier is kept unless id is -1,
/// which is the clearing call UpdateFukidashi makes when the timer runs out.
/// </summary>
public void  SetFukidashi(int id, int frame, int wait)
{
fukidashi_ = id;
fukidashiFrame_ = frame;
fukidashiWait_ = wait;
fukidashiOffX_ = 0;
fukidashiOffY_ = 0;
if (id == - 1)
{
fukidashiStr_ = string.Empty;
}
}
/// <summary>
/// Sets text rather than a number. fukidashi_ is left as it was, so a number set earlier stays set
/// alongside the text.
/// </summary>
public void  SetFukidashi(string str, int frame, int wait)
{
fukidashiOffX_ = 0;
fukidashiOffY_ = 0;
fukidashiStr_ = str;
fukidashiFrame_ = frame;
fukidashiWait_ = wait;
}
/// <summary>
/// Works like the three-argument text form, but stores an x, y offset that the other setters reset
/// to 0.
/// </summary>
public void  SetFukidashi(string str, int frame, int wait, int x, int y)
{
fukidashiOffX_ = x;
fukidashiOffY_ = y;
fukidashiStr_ = str;
fukidashiFrame_ = frame;
fukidashiWait_ = wait;
}
/// <summary>
/// Active while either a number or text is set. The wait counts down only on main-loop calls, but
/// once it reaches 0 the frame counts down on every call. Example: SetFukidashi(9, 40, 0) lasts 40
/// calls as the frame goes from 39 to 0, and the 41st call takes it to -1 and clears it.
/// </summary>
public void  UpdateFukidashi(bool main_loop)
{
if (fukidashi_ != - 1 || fukidashiStr_ != string.Empty)
{
if (main_loop && fukidashiWait_ > 0)
{
fukidashiWait_--;
}
if (fukidashiWait_ <= 0)
{
fukidashiFrame_--;
if (fukidashiFrame_ < 0)
{
SetFukidashi(- 1, - 1, - 1);
}
}
}
}
/// <summary>
/// Writes fields in a fixed order and width that Deserialize reads back one for one, so a field
/// added, removed, reordered or resized here must change there in the same place. Casts narrow the
/// values, so a number outside the written type's range is truncated: for example, (byte)300
/// becomes 44. baseData picks the block that follows state_ and direction_, and everything after
/// that block is written in both cases.
/// </summary>
public void Serialize(OutputStream os, bool baseData)
{
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)state_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)direction_);
if (baseData)
{
bririlin.unity.util.StreamUtil.WriteShort(os, (short)body_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)head_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)hand_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)type_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, male_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, flagCustomer_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, flagClerk_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)defaultMoney_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)age_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)physique_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)likeAnimalKind_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)likeChipKind_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)backTime_);
bririlin.unity.util.StreamUtil.WriteString(os, explain_);
}
else
{
bririlin.unity.util.StreamUtil.WriteBoolean(os, nowFishingSuccess_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)rideOnFrame_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)rideStopFrame_);
// A one-byte flag tells the reader whether a vehicle record follows.
if (rideVehicle_ != null)
{
bririlin.unity.util.StreamUtil.WriteByte(os, (sbyte)1);
rideVehicle_.Serialize(os);
}
else
{
bririlin.unity.util.StreamUtil.WriteByte(os, (sbyte)0);
}
bririlin.unity.util.StreamUtil.WriteShort(os, (short)getItemKind_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)sleepTime_);
}
// From here on the layout is the same for both values of baseData.
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)stayHome_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, live_);
bririlin.unity.util.StreamUtil.WriteString(os, name_);
bririlin.unity.util.StreamUtil.WriteInt(os, id_);
bririlin.unity.util.StreamUtil.WriteInt(os, characterIndex_);
bririlin.unity.util.StreamUtil.WriteFloat(os, x_);
bririlin.unity.util.StreamUtil.WriteFloat(os, y_);
bririlin.unity.util.StreamUtil.WriteFloat(os, z_);
bririlin.unity.util.StreamUtil.WriteInt(os, h_);
bririlin.unity.util.StreamUtil.WriteFloat(os, vx_);
bririlin.unity.util.StreamUtil.WriteFloat(os, vy_);
bririlin.unity.util.StreamUtil.WriteFloat(os, vz_);
bririlin.unity.util.StreamUtil.WriteDouble(os, speed_);
bririlin.unity.util.StreamUtil.WriteInt(os, frame_);
// Only the fukidashi number, frame and wait are stored; fukidashiStr_ and the offsets are not
// written.
bririlin.unity.util.StreamUtil.WriteShort(os, (short)fukidashi_);
bririlin.unity.util.StreamUtil.WriteInt(os, fukidashiFrame_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)fukidashiWait_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, exist_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)sales_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, dashNow_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowYellow_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowRed_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowRainbow_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowYellowInvisible_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowRedInvisible_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, fireNowRainbowInvisible_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, routeSearch_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, firstComeInShop_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)item_boost_make);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)item_boost_speed);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)item_boost_charge);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)limitDepth_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)goalX_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)goalY_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, jumpNow_);
bririlin.unity.util.StreamUtil.WriteInt(os, comeAmountLimit_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, deleteFlag_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)beforeX_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)beforeY_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)interest_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, returnHome_);
// Each optional object is preceded by an int marker. The reader compares it only against the first
// value and treats anything else as meaning a record follows, so both marker values must stay in
// step with Deserialize.
if (targetChip_ == null)
{
bririlin.unity.util.StreamUtil.WriteInt(os, 2147473648);
}
else
{
bririlin.unity.util.StreamUtil.WriteInt(os, - 2147473649);
targetChip_.Serialize(os);
}
if (likeAnimal_ == null)
{
bririlin.unity.util.StreamUtil.WriteInt(os, 2147473648);
}
else
{
bririlin.unity.util.StreamUtil.WriteInt(os, - 2147473649);
likeAnimal_.Serialize(os);
}
bririlin.unity.util.StreamUtil.WriteInt(os, likeAnimalProductId_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)animalInteractAmount_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)interactFrame_);
// moveDir_ is written as exactly four entries, and getReward_ and end_move_ below are written with
// no length. The reader therefore relies on its arrays already having the same lengths.
for (int i = 0; i < 4; i++)
{
bririlin.unity.util.StreamUtil.WriteBoolean(os, moveDir_[i]);
}
bririlin.unity.util.StreamUtil.WriteBoolean(os, ignoreHeight_);
// block_rare_ is prefixed by its length in one byte, and each element is also cut to a byte.
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)block_rare_.Length);
for (int i = 0; i < block_rare_.Length; i++)
{
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)block_rare_[i]);
}
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)afterZ_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)nowZ_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)useChipFrame_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)fishDir_);
bririlin.unity.util.StreamUtil.WriteFloat(os, nowUpExp_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)nowUpExpKind_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)nowUpExpTime_);
bririlin.unity.util.StreamUtil.WriteFloat(os, nowUpExpRest_);
bririlin.unity.util.StreamUtil.WriteInt(os, nowEventProductId_);
// A short marker records whether an event record follows: 9999 means none and 1000 means one
// follows. The reader checks only for 9999.
if (nowEvent_ == null)
{
bririlin.unity.util.StreamUtil.WriteShort(os, (short)9999);
}
else
{
bririlin.unity.util.StreamUtil.WriteShort(os, (short)1000);
}
if (nowEvent_ != null)
{
nowEvent_.Serialize(os);
}
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)nowEventAttendId_);
bririlin.unity.util.StreamUtil.WriteInt(os, productId_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, entered_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)digTime_);
// useChip_ is length-prefixed with a short so the reader can size a new array.
bririlin.unity.util.StreamUtil.WriteShort(os, (short)useChip_.Length);
for (int i = 0; i < useChip_.Length; i++)
{
bririlin.unity.util.StreamUtil.WriteBoolean(os, useChip_[i]);
}
bririlin.unity.util.StreamUtil.WriteShort(os, (short)effTime_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)effVal_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)effKind_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)resetPermitMapCount_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)cantWaitFrame_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)useChipOrder_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)staSport_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)staIQ_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)staSense_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)staCharm_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)jobId_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)haveItemAmount_);
for (int i = 0; i < getReward_.Length; i++)
{
bririlin.unity.util.StreamUtil.WriteBoolean(os, getReward_[i]);
}
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)lv_);
bririlin.unity.util.StreamUtil.WriteFloat(os, exp_);
for (int i = 0; i < end_move_.Length; i++)
{
bririlin.unity.util.StreamUtil.WriteFloat(os, end_move_[i]);
}
bririlin.unity.util.StreamUtil.WriteShort(os, (short)lookFrame_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, band_);
bririlin.unity.util.StreamUtil.WriteInt(os, myHomeProductId_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)invalidAct_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)thinkCount_);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)reservGoHome_);
bririlin.unity.util.StreamUtil.WriteBoolean(os, challengeActioned_);
bririlin.unity.util.StreamUtil.WriteShort(os, (short)fishExp_);
// The permit list is written only when exist_ is true, and exist_ appears earlier in the stream,
// so the reader knows whether to expect it. The 60 by 60 grid is scanned with mapX outer, and each
// true cell becomes two bytes. Example: true cells at (3,5) and (10,2) write a count of 2, then 3,
// 5, 10, 2.
java.util.Vector<object> permitList = new java.util.Vector<object>();
permitList.RemoveAllElements();
if (exist_)
{
for (int mapX = 0; mapX < 60; mapX++)
{
for (int mapY = 0; mapY < 60; mapY++)
{
if (permitMap_[mapX][mapY])
{
int[] pos = new int[]{mapX, mapY};
permitList.AddElement(pos);
}
}
}
bririlin.unity.util.StreamUtil.WriteShort(os, (short)permitList.Size());
for (int i = 0; i < permitList.Size(); i++)
{
int[] pos = (int[])permitList.ElementAt(i);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)pos[0]);
bririlin.unity.util.StreamUtil.WriteByte(os, (byte)pos[1]);
}
}
// Each of the first scriptLength_ script lines is written as its length and then its ints.
// Deserialize passes only the first four values of each line to AddScript, so each line needs at
// least four.
bririlin.unity.util.StreamUtil.WriteShort(os, (short)scriptLength_);
for (int i = 0; i < scriptLength_; i++)
{
int[] line = script_[i];
bririlin.unity.util.StreamUtil.WriteShort(os, (short)line.Length);
for (int j = 0; j < line.Length; j++)
{
bririlin.unity.util.StreamUtil.WriteInt(os, line[j]);
}
}
}
/// <summary>
/// Reads the layout Serialize writes, in the same order. It must get the same baseData value the
/// data was written with, or every later field is misread. After the stream is read, profile fields
/// are replaced from GameForm's base data for id_ when it exists, and the reward fields always come
/// from apdat_.
/// </summary>
public void Deserialize(InputStream stream, bool baseData)
{
state_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
direction_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
if (baseData)
{
body_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
head_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
hand_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
type_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
male_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
flagCustomer_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
flagClerk_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
defaultMoney_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
age_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
physique_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
likeAnimalKind_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
likeChipKind_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
backTime_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
explain_ = bririlin.unity.util.StreamUtil.ReadString(stream);
//2021.9.13 長文の差し替え
if (MonkeyForBanhao.USEBANHAO)
{
// When MonkeyForBanhao.USEBANHAO is set, a copy of the text as read is added to HumanExplainList
// before explain_ is replaced by the result of MonkeyGaojiChange.GetChangeToStr.
MonkeyForBanhao.HumanExplainList.Add(new string(explain_.ToCharArray()));
explain_ = MonkeyGaojiChange.GetChangeToStr(explain_);
}
//2021.9.13 長文の差し替え end
}
else
{
nowFishingSuccess_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
rideOnFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
rideStopFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
// When the flag byte is not 1 no vehicle record follows, and rideVehicle_ keeps the value it
// already had.
if (bririlin.unity.util.StreamUtil.ReadByte(stream) == 1)
{
rideVehicle_ = new Vehicle();
rideVehicle_.Deserialize(stream);
}
getItemKind_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
sleepTime_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
}
stayHome_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
live_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
name_ = bririlin.unity.util.StreamUtil.ReadString(stream);
//2021.9.13 名前の差し替え
if (MonkeyForBanhao.USEBANHAO)
{
// Uses the same handling as explain_, with the copy of the name as read going to HumanNameList.
MonkeyForBanhao.HumanNameList.Add(new string(name_.ToCharArray()));
name_ = MonkeyGaojiChange.GetChangeToStr(name_);
}
//2021.9.13 名前の差し替えend
id_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
characterIndex_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
x_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
y_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
z_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
h_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
vx_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
vy_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
vz_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
speed_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
frame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
fukidashi_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
fukidashiFrame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
fukidashiWait_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
// exist_ is read here, well before the permit list at the end, and decides whether that list is
// read.
exist_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
sales_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
dashNow_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowYellow_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowRed_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowRainbow_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowYellowInvisible_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowRedInvisible_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fireNowRainbowInvisible_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
routeSearch_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
firstComeInShop_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
item_boost_make = bririlin.unity.util.StreamUtil.ReadShort(stream);
item_boost_speed = bririlin.unity.util.StreamUtil.ReadShort(stream);
item_boost_charge = bririlin.unity.util.StreamUtil.ReadShort(stream);
limitDepth_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
goalX_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
goalY_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
jumpNow_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
comeAmountLimit_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
deleteFlag_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
beforeX_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
beforeY_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
interest_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
returnHome_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
// Only the exact null marker means no chip. Any other value, including the one Serialize writes,
// means a Chip record follows.
int chipMarker = bririlin.unity.util.StreamUtil.ReadInt(stream);
if (chipMarker == 2147473648)
{
targetChip_ = null;
}
else
{
targetChip_ = new Chip();
targetChip_.Deserialize(stream);
}
int animalMarker = bririlin.unity.util.StreamUtil.ReadInt(stream);
if (animalMarker == 2147473648)
{
likeAnimal_ = null;
}
else
{
// A new Animal is built from the stream rather than taken from the instance GameForm holds.
// InitLikeAnimal looks the live one up again by likeAnimalProductId_.
likeAnimal_ = new Animal();
likeAnimal_.Deserialize(stream);
}
likeAnimalProductId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
animalInteractAmount_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
interactFrame_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
for (int i = 0; i < 4; i++)
{
moveDir_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
}
ignoreHeight_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
// The byte count read here sizes a new block_rare_, so the array takes the saved length rather
// than its old one.
int count = bririlin.unity.util.StreamUtil.ReadByte(stream);
block_rare_ = new int[count];
for (int i = 0; i < count; i++)
{
block_rare_[i] = bririlin.unity.util.StreamUtil.ReadByte(stream);
}
afterZ_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
nowZ_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
useChipFrame_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
fishDir_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
nowUpExp_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
nowUpExpKind_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
nowUpExpTime_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
nowUpExpRest_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
nowEventProductId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
// Any value other than 9999 means an EventArea record follows.
int eventMarker = bririlin.unity.util.StreamUtil.ReadShort(stream);
if (eventMarker == 9999)
{
nowEvent_ = null;
}
else
{
nowEvent_ = new EventArea();
nowEvent_.Deserialize(stream);
// The loaded event is swapped for the instance in GameForm.allEventArea_ with the same productId_,
// so the human shares that event object. If none matches, the freshly read copy is kept, so
// allEventArea_ has to be filled before humans load for the link to be made.
for (int i = 0; i < GameForm.allEventArea_.Size(); i++)
{
if (GameForm.allEventArea_.ElementAt(i).productId_ == nowEvent_.productId_)
{
nowEvent_ = GameForm.allEventArea_.ElementAt(i);
break;
}
}
}
nowEventAttendId_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
productId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
entered_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
digTime_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
count = bririlin.unity.util.StreamUtil.ReadShort(stream);
useChip_ = new bool[count];
for (int i = 0; i < count; i++)
{
useChip_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
}
effTime_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
effVal_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
effKind_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
resetPermitMapCount_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
cantWaitFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
useChipOrder_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
staSport_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
staIQ_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
staSense_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
staCharm_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
jobId_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
haveItemAmount_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
// getReward_ and end_move_ are read into their existing arrays with no stored length.
for (int i = 0; i < getReward_.Length; i++)
{
getReward_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
}
lv_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
exp_ = bririlin.unity.util.StreamUtil.ReadFloat(stream);
for (int i = 0; i < end_move_.Length; i++)
{
end_move_[i] = bririlin.unity.util.StreamUtil.ReadFloat(stream);
}
lookFrame_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
band_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
myHomeProductId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
invalidAct_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
thinkCount_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
reservGoHome_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
challengeActioned_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
fishExp_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
// Cells listed in the stream are set to true. Cells not listed are not touched here, so the map
// keeps any earlier true values.
if (exist_)
{
for (int permitCount = bririlin.unity.util.StreamUtil.ReadShort(stream), i = 0; i < permitCount; i++)
{
int mapX = bririlin.unity.util.StreamUtil.ReadByte(stream);
int mapY = bririlin.unity.util.StreamUtil.ReadByte(stream);
permitMap_[mapX][mapY] = true;
}
}
// The script is emptied before loading so the loaded lines are not appended to old ones.
ClearScript();
scriptLength_ = 0;
int scriptCount = 0;
scriptCount = bririlin.unity.util.StreamUtil.ReadShort(stream);
for (int i = 0; i < scriptCount; i++)
{
int lineLength = bririlin.unity.util.StreamUtil.ReadShort(stream);
int[] line = new int[lineLength];
for (int j = 0; j < lineLength; j++)
{
line[j] = bririlin.unity.util.StreamUtil.ReadInt(stream);
}
// Only the first four values of each saved line reach AddScript, so a line shorter than four
// cannot be loaded.
AddScript(line[0], line[1], line[2], line[3]);
}
// When GameForm has base data for id_, profile fields are taken from it and override what the
// profile block held; bicycle_ is copied too, although it is not in the stream. When there is no
// base data, the values read from the stream stay.
Human baseHuman = GameForm.GetHumanBaseData(id_);
if (baseHuman != null)
{
body_ = baseHuman.body_;
head_ = baseHuman.head_;
hand_ = baseHuman.hand_;
type_ = baseHuman.type_;
male_ = baseHuman.male_;
flagCustomer_ = baseHuman.flagCustomer_;
flagClerk_ = baseHuman.flagClerk_;
defaultMoney_ = baseHuman.defaultMoney_;
age_ = baseHuman.age_;
physique_ = baseHuman.physique_;
likeAnimalKind_ = baseHuman.likeAnimalKind_;
likeChipKind_ = baseHuman.likeChipKind_;
bicycle_ = baseHuman.bicycle_;
backTime_ = baseHuman.backTime_;
explain_ = baseHuman.explain_;
}
// Reward fields are not stored in the stream and always come from the character data for id_.
data.Character charaData = apdat_.GetCharaData(id_);
reward_A_ = charaData.reward_A_;
reward_B_ = charaData.reward_B_;
reward_C_ = charaData.reward_C_;
}
/// <summary>
/// Counts script commands other than 3 and 4 and treats the human as idle when there are none, or
/// when the first command is 3 whatever follows. Example: commands [3, 1] give a count of 1, but
/// the leading 3 forces it to 0. Each idle call raises cantWaitFrame_, and any call with active
/// work resets it to 0.
/// </summary>
public void  CheckForceGoHome()
{
int activeCount = 0;
for (int i = 0; i < scriptLength_; i++)
{
int command = script_[i][0];
if (command == 3 || command == 4)
{
continue;
}
activeCount++;
}
if (script_[0][0] == 3)
{
activeCount = 0;
}
if (activeCount == 0)
{
cantWaitFrame_++;
// The human is sent home only when the counter is exactly 20, so it is sent once and not again on
// later idle calls.
if (cantWaitFrame_ == 20)
{
GoToHome();
}
// Past 100 idle calls, fukidashi 9 is set for 40 frames on every call. The shared
// GameForm.kaerenai_ flag makes talk 56 open only when it is still false, so it is not opened
// again while the flag stays set.
if (cantWaitFrame_ > 100)
{
SetFukidashi(9, 40, 0);
if (! GameForm.kaerenai_)
{
GameForm.kaerenai_ = true;
GameForm.MakeTalkForm2(56);
}
}
// A human that is not live_ and has been idle past 200 calls has its script replaced by a single
// command 4. The count above ignores command 4, so the human stays idle and this is redone on
// every later idle call.
if (! live_ && cantWaitFrame_ > 200)
{
ClearScript();
AddScript(4);
}
}
else
{
cantWaitFrame_ = 0;
}
}
}
}
