/// <summary>
/// Plain data record with public fields only: id, vipLv, vipExp, further int and float values, and
/// a giftBag string; it has no behaviour.
/// </summary>
public class VipInfo
{
    public int id;
    public int vipLv;
    public int vipExp;
    public float resTime;
    public int GoldClickCount;
    public float AddGold;
    public float CollegeTime;
    public int PowreUpperLimit;
    public int HeroSpace;
    public int AddFreeChallengCount;
    public int AddChallengBuyCount;
    public int DoubleSpeed;
    public int TenEven;
    public int SkipTheBattle;
    public string giftBag;
    public int mapPeopleLimit;
}
