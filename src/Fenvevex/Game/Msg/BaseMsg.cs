namespace Fenvevex.Game.Msg
{
    /// <summary>
    /// A receiver of the messages that BaseGame.SendMsg broadcasts.
    /// </summary>
    public interface BaseMsg
    {
        void ResMsg(string msgKey, MsgEntity entity = null);
    }
}
