namespace Fenvevex.Game.Msg
{
    /// <summary>
    /// 消息实体
    /// </summary>
    public abstract class MsgEntity
    {
    }
}
