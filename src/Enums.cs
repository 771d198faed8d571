/// <summary>
/// Declares named values for popup kinds, player states and horizontal facing, with fixed numbers
/// so casts to and from int stay stable.
/// </summary>
public enum PopupType
{
	/// <summary>
	/// None starts at 1, so a default PopupType of 0 matches no named member.
	/// </summary>
	None = 1,
	Network_Error = 2,
	Purchase_Forbid = 3,
	Gem_Not_Enough = 4,
	Day_Not_Enough = 5,
	Tier_Complete = 6,
	Key_Not_Enough = 7,
	Revive_Gem_Not_Enough = 8,
	Version_Diff = 9,
	Detect_Hack = 10,
	Wait_SaveGame = 11,
	SaveGame_Error = 12,
	LoadGame_Error = 13,
	BuyItem_Key_Not_Enough = 14,
	BuyItem_Gem_Not_Enough = 15,
	Heart_Full = 16,
	Stage_Reward = 17,
}

public enum PlayerState
{
	Idle = 0,
	Jump = 1,
	Stick = 2,
	Slide = 3,
	Swipe = 4,
	Die = 5,
	Sticky = 6
}

public enum PlayerDirection
{
	None = 0,
	/// <summary>
	/// Left and Right cast to -1 and 1, giving a signed unit step.
	/// </summary>
	Left = -1,
	Right = 1
}
