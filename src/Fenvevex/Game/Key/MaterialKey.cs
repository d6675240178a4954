/*
 * Holds the resource path of the grey material used for disabled item icons.
 */
namespace Fenvevex.Game.Key
{
    public class MaterialKey
    {
        public const string GreyMaterial = "Prefabsnew/Material/GreyMaterial";
    }
}
