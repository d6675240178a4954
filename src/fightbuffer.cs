/// <summary>
/// The effects HeroBuffAnim plays on a fighter, by its codes: charging (juqi_buff), dodge
/// (normal_gone), and the controls a round turns on and off: frozen, vertigo, silence,
/// petrifaction, bleeding, poison and burning.
/// </summary>
public static class fightbuffer
{
	public const int juqi_buff = 1;
	/// <summary> Frozen. </summary>
	public const int baodong_show = 3;
	/// <summary> Silence. </summary>
	public const int kongju_buff = 4;
	/// <summary> Petrifaction. </summary>
	public const int juqi_show2 = 5;
	/// <summary> Vertigo. </summary>
	public const int fanji_buff = 6;
	/// <summary> Poison. </summary>
	public const int mianyi_buff = 7;
	/// <summary> Burning. </summary>
	public const int dot_buff = 9;
	/// <summary> Bleeding. </summary>
	public const int rangshang_show = 10;
	/// <summary> A hit that did no harm: the dodge effect. </summary>
	public const int normal_gone = 11;
}
