/*
 * Reads hero rows from the "Hero" table and keeps two sorted copies, each built on first request.
 * Updates and deletes go to the same table and clear both copies when any row changes, so the next
 * list call queries again. Static hero definitions are read once from a CSV and kept by id.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvevex.Game.Data;
using Fenvevex.Game.Key.Data;
using Fenvevex.Game.SqlEntity;
using Fenvevex.Game.StaticEntity;

namespace Fenvevex.Game.Service
{
    public class HeroService : BaseGame<HeroService>
    {
        /// <summary>
        /// Null means not loaded or cleared; until then each list call returns this same list
        /// object.
        /// </summary>
        private List<DBHero> orderDesc;
        private List<DBHero> orderASC;
        private Dictionary<int, StaticHero> staticHeros;

        public List<DBHero> ListDesc()
        {
            if (orderDesc == null)
            {
                orderDesc = BaseGame<SQLData<DBHero>>.Instance.ExecuteReader("Hero", null, null, true);
                // Highest level first, then highest star, then lowest TableID; of (Lv 10, Star 3)
                // and (Lv 10, Star 4), the four-star hero comes first.
                orderDesc = orderDesc.OrderByDescending(hero => hero.Lv)
                    .ThenByDescending(hero => hero.Star)
                    .ThenBy(hero => hero.TableID).ToList();
            }
            return orderDesc;
        }

        public List<DBHero> ListAsc()
        {
            if (orderASC == null)
            {
                orderASC = BaseGame<SQLData<DBHero>>.Instance.ExecuteReader("Hero", null, null, true);
                // Star ascending, then level, then TableID, so this is not simply ListDesc
                // reversed.
                orderASC = orderASC.OrderBy(hero => hero.Star)
                    .ThenBy(hero => hero.Lv).ThenBy(hero => hero.TableID).ToList();

            }
            return orderASC;
        }

        public bool Upd(Dictionary<string, object> keyValues,Dictionary<string, object>  where)
        {
            // Caches are cleared only when more than zero rows change; otherwise they stay and the
            // call returns false.
            if (BaseGame<SQLData<DBHero>>.Instance.Upd("Hero", keyValues, where, true) > 0)
            {
                orderDesc = null;
                orderASC = null;
                return true;
            }
           
            return false;
        }

        public bool Upd(Dictionary<string, object> keyValues, long id)
        {
            if (BaseGame<SQLData<DBHero>>.Instance.Upd("Hero", keyValues,
                    " and ID=" + id, true) > 0)
            {
                orderDesc = null;
                orderASC = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除单条数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Del(long id)
        {
            if (BaseGame<SQLData<DBHero>>.Instance.Del("Hero",
                " and ID=" + id, true) > 0)
            {
                orderDesc = null;
                orderASC = null;
                return true;
            }
            return false;
        }

        public bool Del(long[] ids)
        {
            // The id list starts with 0, so ids {3, 7} give " and ID IN(0,3,7)" and an empty array
            // gives IN(0).
            string idStr = "0";
            for (int i = 0; i < ids.Length; i++)
            {
                idStr = idStr + "," + ids[i];
            }
            if (BaseGame<SQLData<DBHero>>.Instance.Del("Hero",
                    " and ID IN(" + idStr + ")", true) > 0)
            {
                orderDesc = null;
                orderASC = null;
                return true;
            }
            return false;
        }

        public StaticHero GetStaticHero(int id)
        {
            if (staticHeros == null)
            {
                staticHeros = BaseGame<StaticData<StaticHero>>.Instance
                        .ReadCsv(HeroDataKey.STATIC_HERO_NAME);
            }
            // The dictionary indexer throws KeyNotFoundException for an id not found in the CSV
            // data.
            return staticHeros[id];
        }
    }
}
