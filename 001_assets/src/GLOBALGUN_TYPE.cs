// Indexes of Wars_ObjectData.GunPos.availableType beside the gun (0): torpedoes 1, 4, 5 and depth charges 2, 3.
public enum GLOBALGUN_TYPE
{
	/// <summary>
	/// Each value is a slot index, and slot 0 is the gun itself, so the weapons start at 1.
	/// </summary>
	TYPE_SINGLE_TORPEDO = 1,
	TYPE_SMALL_DEPTH_CHARGE = 2,
	TYPE_LARGE_DEPTH_CHARGE = 3,
	TYPE_LARGE_SPREAD_TORPEDO = 4,
	TYPE_SMALL_SPREAD_TORPEDO = 5,
}
