/// <summary>
/// The counters of the task line, the one row of the taskLine table.
/// </summary>
public class SQLTaskLine
{
	/// <summary>
	/// ID is the key of the single row this class holds.
	/// </summary>
	public int ID;
	/// <summary>
	/// Each int is one counter of that row; no code here checks ranges, so any value stored is kept
	/// as it is.
	/// </summary>
	public int TwoFaShi;
	public int eightCangShen;
	public int eightFeiQi;
	public int eightLuanShi;
	public int eightShangRen;
	public int fiveMoWu;
	public int fiveYeWai;
	public int fiveYouAn;
	public int fourJuShou;
	public int fourQiangDao;
	public int fourXiaDao;
	public int getNum;
	public int nineAnYing;
	public int nineBaoLei;
	public int nineShenYuan;
	public int nineYouAn;
	public int oneCangNi;
	public int oneMaiGu;
	public int oneMowu;
	public int sevenShaMo;
	public int sevenShaXi;
	public int sevenShangRen;
	public int sevenYouHuo;
	public int sixAnZe;
	public int sixDaoZei;
	public int sixShenYuan;
	public int sixShenYuanGuDi;
	public int threeHeXin;
	public int threeJiGuanFang1;
	public int threeJiGuanFang2;
	public int threeWaiWei;
	public int twoTuShuGuan;
	public int twoYiJi;
}
