/*
 * Handles the hero-list request message by fetching heroes from HeroService inside Loom.RunAsync
 * and sending them to the HeroBackPack instance as a reply message. Lookups of static hero data by
 * id are passed straight to HeroService.
 */
using System;
using System.Collections.Generic;
using Fenvevex.Game.Msg;
using Fenvevex.Game.Service;
using Fenvevex.Game.SqlEntity;
using Fenvevex.Game.StaticEntity;
using Fenvevex.Game.View.Hero;

namespace Fenvevex.Game.Controller.Hero{
    public class HeroController : BaseController
    {
        private static Action mc;
        #region response
        public override void ResMsg(string msgKey, MsgEntity entity = null)
        {
            switch (msgKey)
            {
                case "LOAD_HERO_DATA_DESC" ://加载背包数据
                    Loom.RunAsync(() => {
                        List<DBHero> heros = HeroService.Instance.ListDesc();
                        // The reply key is the request key with a _RES suffix, and the list is
                        // carried in HeroMsg.Data.
                        BaseGame<HeroBackPack>.Instance.SendMsg("LOAD_HERO_DATA_DESC_RES", new Msg.Hero.HeroMsg() { Data = heros });
                    });
                    break;
            }
        }
        #endregion
        public StaticEntity.StaticHero GetStaticHero(int id)
        {
            return HeroService.Instance.GetStaticHero(id);
        }
    }
}
