using System.Collections;
using System.Collections.Generic;
using CreativeSpore.PathFindingLib;
using CreativeSpore.RpgMapEditor;
using Fenvevex.Game;
using Fenvevex.Game.Service;
using Fenvevex.Game.SqlEntity;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's own code through the plug-in stand-ins: a tween, a map path and a database read.</summary>
    public class PlugInTests : EngineTest
    {
        [Fact]
        public void AppearSlidesThePopupToTheMiddleInAFifthOfASecond()
        {
            UI_animator animator = new GameObject("Popup").AddComponent<UI_animator>();
            animator.tankuang.rectTransform.localPosition = new Vector3(0, -400, 0);

            animator.Appear();
            PlayerLoop.RunFrames(3);
            Assert.NotEqual(-400f, animator.tankuang.rectTransform.localPosition.y);
            PlayerLoop.RunFrames(5);
            Assert.Equal(0f, animator.tankuang.rectTransform.localPosition.y, 3);
            Object.Destroy(animator.gameObject);
        }

        [Fact]
        public void GameLineDrawsOneLineAStepOfThePathAroundAWall()
        {
            // 3 x 3 cells with a wall in the middle column's top two cells.
            AutoTileMap map = new GameObject("Map").AddComponent<AutoTileMap>();
            map.MapData = new AutoTileMapData();
            map.MapData.Data.CopyData(AutoTileMapSerializeData.LoadFromXmlString(
                "<AutoTileMapSerializeData><TileMapWidth>3</TileMapWidth><TileMapHeight>3</TileMapHeight>" +
                "<TileData><string>0,0,0,0,0,0,0,0,0</string></TileData><Collision>010010000</Collision></AutoTileMapSerializeData>"));
            map.LoadMap();

            IEnumerator search = new MapPathFinding().GetRouteFromToAsync(0, 2);
            while (search.MoveNext()) { }
            LinkedList<IPathNode> path = ((PathFinding.FindingParams)search.Current).computedPath;
            // Down to the bottom row, across and up again: 7 cells.
            Assert.Equal(7, path.Count);
            Assert.Equal(RpgMapHelper.GetTileCenterPosition(2, 0), path.Last.Value.Position);

            GameLine line = new GameObject("GameLine").AddComponent<GameLine>();
            line.setPositions(path);
            Assert.Equal(6, line.transform.childCount);
            Assert.Equal(path.First.Value.Position, line.transform.GetChild(0).GetComponent<LineRenderer>().GetPosition(0));

            // A new path replaces the old lines.
            path.RemoveLast();
            line.setPositions(path);
            PlayerLoop.RunFrames(1);
            Assert.Equal(5, line.transform.childCount);
            Object.Destroy(line.gameObject);
            Object.Destroy(map.gameObject);
        }

        [Fact]
        public void HeroBackPackListsHeroesFromTheDatabaseHighestLevelFirst()
        {
            BaseGame<BaseGame>.Instance.DbPath = "idlesHero.db";
            using (SqliteConnection connection = new SqliteConnection("URI=file:" + BaseGame<BaseGame>.Instance.Path))
            {
                connection.Open();
                string schema = Resources.Load<TextAsset>("ddl/1.sql").text;
                new SqliteCommand(schema + "INSERT INTO Hero (tableID, star, lv) VALUES (3, 4, 5), (1, 5, 5), (2, 6, 9);", connection).ExecuteNonQuery();
            }

            List<DBHero> heroes = BaseGame<HeroService>.Instance.ListDesc();
            Assert.Equal(new[] { 2, 1, 3 }, heroes.ConvertAll(h => h.TableID));
            Assert.Equal(9, heroes[0].Lv);
            Assert.Equal(3L, heroes[0].Id);
        }
    }
}
