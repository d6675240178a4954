/// <summary>
/// Kinds of reward: 1 resource, 2 equipment, 3 hero pieces, 4 VIP experience, 5 soul stone pieces
/// (the activity rewards); GOODS and RES are the resource kind of the fight rewards; XBC is the
/// daily-mission counter of treasure-ship challenges (mission 10).
/// </summary>
public enum AwardType
{
	Res = 1,
	Eq = 2,
	HeoPice = 3,
	VIPEP = 4,
	Soul = 5,
	RES = 1,
	GOODS = 1,
	XBC = 10
}
