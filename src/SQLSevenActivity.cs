/// <summary>
/// The counters of the seven-day tasks, the one row of the SevenActivity table.
/// </summary>
public class SQLSevenActivity
{
	public int ID;
	public int altarHero;
	public int blacksmithShop;
	public int comeHero;
	public int consumeDiamond;
	public int deblockingMap;
	public int getGold;
	public int haveFourLvHero;
	public int haveHero;
	public int luckyRoulette;
	public int makeEq;
	public int mapEncamp;
	public int mapOccupyMine;
	public int siLianLayer;
	public int studySkill;
	public int tanSuoBox;
	public int treasureMap;
	public int upgradeHero;
	public int xunBaoChallengs;
}
