/*
 * Holds one hero record as plain values, each behind a get/set property that stores and returns
 * its field with no checks or conversion. Lists of these records are what HeroController fetches
 * for the hero-list request and sends in HeroMsg.Data.
 */
using Fenvevex.Game.StaticEntity;

namespace Fenvevex.Game.SqlEntity
{
    /// <summary>
    /// 武将Entity
    /// </summary>
    public class DBHero : BaseGame<DBHero>
    {
        #region private
        /// <summary>
        /// Id alone is a long; every other field is an int.
        /// </summary>
        private long id;
        private int tableID;
        private int star;
        private int lv;
        private int exp;
        private int advance;
        private int arms;
        private int clothes;
        private int ring;
        private int shoes;
        private int gem;
        /// <summary>
        /// Hp, Attract, Def and Speed are stored as set from outside; nothing in this class derives
        /// them from Lv, Star or Advance.
        /// </summary>
        private int hp;
        private int attract;
        private int def;
        private int speed;
        private int costCoin;
        private int costWar1;
        private int constWar2;
        #endregion
        #region public field
        /// <summary>
        /// Setters accept any value, negatives included, so nothing here keeps Lv, Exp or the stats
        /// within a range.
        /// </summary>
        public long Id { set { this.id = value; } get { return id; } }
        public int TableID { set { this.tableID = value; } get { return tableID; } }
        public int Star { set { this.star = value; } get { return star; } }
        public int Lv { set { this.lv = value; } get { return lv; } }
        public int Exp { set { this.exp = value; } get { return exp; } }
        public int Advance { set { this.advance = value; } get { return advance; } }
        public int Arms { set { this.arms = value; } get { return arms; } }
        public int Clothes { set { this.clothes = value; } get { return clothes; } }
        public int Ring { set { this.ring = value; } get { return ring; } }
        public int Shoes { set { this.shoes = value; } get { return shoes; } }
        public int Gem { set { this.gem = value; } get { return gem; } }
        public int Hp { set { this.hp = value; } get { return hp; } }
        public int Attract { set { this.attract = value; } get { return attract; } }
        public int Def { set { this.def = value; } get { return def; } }
        public int Speed { set { this.speed = value; } get { return speed; } }
        public int CostCoin { set { this.costCoin = value; } get { return costCoin; } }
        public int CostWar1 { set { this.costWar1 = value; } get { return costWar1; } }
        public int ConstWar2 { set { this.constWar2 = value; } get { return constWar2; } }
        #endregion
    }
}
