using Fenvevex.Game.Data;
using UnityEngine;
using Fenvevex.Game.Entity;
using Fenvevex.Game.Msg;

namespace Fenvevex.Game.Controller
{
    /// <summary>
    /// ( abstract) 控制器 模式 控制器模式   单例模式  （基础）
    /// </summary>
    public abstract class BaseController : BaseGame<BaseController>, BaseMsg
    {
        /// <summary>
        /// 返回消息
        /// </summary>
        /// <param name="msgKey"></param>
        /// <param name="entity"></param>
        public abstract void ResMsg(string msgKey, MsgEntity entity = null);
    }
}
