/*
 * Base for list entities. Index is the position that UIScrollView.LoadItem compares; Id and MsgKey
 * are plain stored values.
 */
using System;

namespace Fenvevex.Game.Entity
{
    /// <summary>
    /// 基础实体
    /// </summary>
    public abstract class BaseEntity
    {
        private int index;

        private string msgKey;

        private long id;

        public int Index { get => index; set => index = value; }
        public long Id { get => id; set => id = value; }
        public string MsgKey { get => msgKey; set => msgKey = value; }
    }
}
