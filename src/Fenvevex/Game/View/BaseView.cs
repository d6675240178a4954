/*
 * Abstract view base: each subclass must handle message keys in ResMsg.
 */
using Fenvevex.Game.Msg;


namespace Fenvevex.Game.View{
	public  abstract class BaseView : BaseGame<BaseView>,BaseMsg
	{
		public abstract void ResMsg (string msgKey, MsgEntity entity = null);
	    
	    
	}
}
