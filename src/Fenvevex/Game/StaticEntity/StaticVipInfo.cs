/*
 * Holds one row of VIP settings. Every public property is int or string, the types that
 * StaticData<T>.ConvertToEntity can fill from CSV text. The property names are what CSV headers
 * must match, ignoring case.
 */
namespace Fenvevex.Game.StaticEntity
{
    /// <summary>
    /// vip信息
    /// </summary>
    public class StaticVipInfo
    {
        /// <summary>
        /// When loaded through StaticData.ReadCsv, the dictionary key comes from the first CSV
        /// field rather than from this property.
        /// </summary>
        private int id;

        /// <summary>
        /// 等級
        /// </summary>
        private int vipLv;

        /// <summary>
        /// vip等級所需经验
        /// </summary>
        private int vipExp;

        /// <summary>
        /// 组队战斗次数
        /// </summary>
        private int combatNumber;

        /// <summary>
        /// 祈愿次数
        /// </summary>
        private int wishing;

        /// <summary>
        /// 跳过战斗
        /// </summary>
        private int skipFight;

        /// <summary>
        /// 重置次数
        /// </summary>
        private int resTime;

        /// <summary>
        /// 领取金币次数
        /// </summary>
        private int goldNum;

        /// <summary>
        /// 领取镖银次数
        /// </summary>
        private int goldExtraNum;

        /// <summary>
        /// 重置学院时间
        /// </summary>
        private int collegeTime;

        /// <summary>
        /// 体力恢复
        /// </summary>
        private int physical;

        /// <summary>
        /// 背包容量
        /// </summary>
        private int backpackNum;

        /// <summary>
        /// 赠送次数
        /// </summary>
        private int copyFreeNum;

        /// <summary>
        /// 购买次数
        /// </summary>
        private int copyBuyNum;

        /// <summary>
        /// 远征重置次数
        /// </summary>
        private int expedition;

        /// <summary>
        /// 礼包
        /// </summary>
        private string giftPack;

        /// <summary>
        /// Each property only reads and writes its backing field, with no range checks, so a failed
        /// int parse in StaticData leaves 0 here.
        /// </summary>
        public int Id { get => id; set => id = value; }
        public int VipLv { get => vipLv; set => vipLv = value; }
        public int VipExp { get => vipExp; set => vipExp = value; }
        public int CombatNumber { get => combatNumber; set => combatNumber = value; }
        public int Wishing { get => wishing; set => wishing = value; }
        public int SkipFight { get => skipFight; set => skipFight = value; }
        public int ResTime { get => resTime; set => resTime = value; }
        public int GoldNum { get => goldNum; set => goldNum = value; }
        public int GoldExtraNum { get => goldExtraNum; set => goldExtraNum = value; }
        public int CollegeTime { get => collegeTime; set => collegeTime = value; }
        public int Physical { get => physical; set => physical = value; }
        public int BackpackNum { get => backpackNum; set => backpackNum = value; }
        public int CopyFreeNum { get => copyFreeNum; set => copyFreeNum = value; }
        public int CopyBuyNum { get => copyBuyNum; set => copyBuyNum = value; }
        public int Expedition { get => expedition; set => expedition = value; }
        /// <summary>
        /// GiftPack keeps the raw field text. Because fields are split on every comma, the value
        /// cannot contain a comma.
        /// </summary>
        public string GiftPack { get => giftPack; set => giftPack = value; }
    }
}
