/// <summary>
/// One hero the player owns, a row of the Hero table; Create fills camp and imagePic from the hero's
/// static data and keeps currHp in memory for the map.
/// </summary>
public class SQLHero
{
	public int ID;
	public int tableID;
	public int star;
	public int lv;
	public int exp;
	public int advance;
	public int arms;
	public int clothes;
	public int shoes;
	public int ring;
	public int hp;
	public int att;
	public int def;
	public int speed;
	public int costCoin;
	public int costWar1;
	public int costWar2;
	public int currHp;
	public int camp;
	public int imagePic;
}
