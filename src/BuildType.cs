/// <summary>
/// The producing buildings, by their territoryInfo row.
/// </summary>
public enum BuildType
{
	ECONOMIC = 1,
	NORMAL_FARMER = 2,
	CAST_IRON = 3,
	ENHANCE_STONE = 4,
	RANK_STONE = 5
}
