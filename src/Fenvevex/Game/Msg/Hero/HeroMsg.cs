/*
 * Message payload that carries a list of hero database rows, sent back after a hero data load.
 */
using System.Collections.Generic;
using Fenvevex.Game.SqlEntity;

namespace Fenvevex.Game.Msg.Hero
{
    public class HeroMsg : MsgEntity
    {
        private List<DBHero> data;

        public List<DBHero> Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
