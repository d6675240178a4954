using UnityEngine;

/// <summary>
/// Hero pieces of one kind, a row of the HeroesPieces or SureHeroesPieces table; the shop screens
/// also fill one to show an item (icon, colour, star, button text).
/// </summary>
public class SQLBackPack_HeroesPiecesArgs
{
	public int ID;
	public int num;
	public int MapNum;
	public int MapDNum;
	public Sprite icon;
	public int color;
	public int star;
	public string btnNum;
}
