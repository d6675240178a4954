/*
 * Holds the prefab path of the list item used by scroll views.
 */
namespace Fenvevex.Game.UIKey
{
    public class UIComKey
    {
        public const string UI_ITEM = "UI/UIItem";
    }
}
