/*
 * Plain data holder with public fields only and no behaviour; color defaults to white, and the int
 * array starts null.
 */
using UnityEngine;

public class cellDataArgs
{
	public int id;

	public int index;

	public int typeId;

	public int camp;

	public int maxBlood;

	public int[] fightDes;
	
	public string typeStr;

	public int backId;

	public int backNum;

	public int backSubscript;

	public bool backIsMap;

	public int star;

	public int getKind;

	public int getKindId;

	public int getNum;

	public bool isSelect;

	public int currSelect;

	public int heroId;

	public Color color = Color.white;

}
