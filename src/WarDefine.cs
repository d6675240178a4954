/// <summary>
/// Numbers the fight and map code names, and the kinds of fight (DataTools.custom2).
/// </summary>
public static class WarDefine
{
	public const int data_minusOne = -1;
	public const int data_zero = 0;
	public const int data_one = 1;
	public const int data_two = 2;
	public const int data_three = 3;
	public const int data_eight = 8;
	public const int data_nine = 9;
	public const int data_ten = 10;

	/// <summary> Where a fight comes from, as the senders set custom2. </summary>
	public enum WarZone
	{
		/// <summary> A monster on the map. </summary>
		Copy = 1,
		/// <summary> A story fight. </summary>
		Main_Plot = 2,
		Treasure_boat = 4,
		Treasure_boat_boss_first = 5,
		Treasure_boat_boss_second = 6,
		/// <summary> A fight the player starts on the map. </summary>
		secret_pit = 7,
		/// <summary> A resource building on the map. </summary>
		Copy_class = 8,
		/// <summary> The arena (abattoir). </summary>
		double_inherit = 9,
		/// <summary> A chest on the map. </summary>
		Treasure = 10
	}
}
