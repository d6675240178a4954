/// <summary>
/// The producing buildings of the territory, by building type (BuildLV key); UITerritory lists
/// them in the order 15, 2, 13, 11, 12, the rows 1 to 5 of territoryInfo.
/// </summary>
public enum BuildType
{
	ECONOMIC = 15,
	NORMAL_FARMER = 2,
	CAST_IRON = 13,
	ENHANCE_STONE = 11,
	RANK_STONE = 12
}
