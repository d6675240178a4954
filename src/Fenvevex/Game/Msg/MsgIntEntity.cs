/*
 * Message payload carrying one int, passed as the entity argument of SendMsg.
 */
namespace Fenvevex.Game.Msg
{
    /// <summary>
    /// 整数消息实体
    /// </summary>
    public class MsgIntEntity : MsgEntity
    {
        private int value;

        public int Value { get => value; set => this.value = value; }
    }
}
