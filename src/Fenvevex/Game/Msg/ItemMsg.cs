/*
 * Message payload that carries the entity of a clicked list item.
 */
using Fenvevex.Game.Entity;

namespace Fenvevex.Game.Msg
{
    public class ItemMsg : MsgEntity
    {
        private BaseEntity entity;

        public BaseEntity Entity
        {
            get { return entity; }
            set { entity = value; }
        }
    }
}
