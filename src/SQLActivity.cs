/// <summary>
/// The counters of the hero activities, the one row of the SQLActivity table.
/// </summary>
public class SQLActivity
{
	public int ID;
	public int fiveHero;
	public int fiveHeroAnHuo;
	public int fiveHeroAnZhi;
	public int fiveHeroBingShuang;
	public int fiveHeroGuiShu;
	public int fiveHeroHeiAn;
	public int fiveHeroHeiAnXingZhe;
	public int fiveHeroHuanYing;
	public int fiveHeroYuZhi;
	public int fourHero;
	public int fourHeroChongShengMo;
	public int fourHeroFenHuo;
	public int fourHeroJiBing;
	public int fourHeroJiHun;
	public int fourHeroKuangBao;
	public int fourHeroLongGu;
	public int fourHeroNvWuShen;
	public int fourHeroSiShi;
	public int isFirstTopUp;
}
