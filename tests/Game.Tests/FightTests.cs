/*
 * These tests play fights from the trial and treasure-ship screens. Each adds heroes, starts a
 * stage and plays it to the end with Town.FightWithAll. It then waits for the combat result view,
 * leaves it and runs frames so play returns to town. Counters held in PlayerPrefs, in resources or
 * in hero-piece rows are read before the fight and compared after it, so the checks do not depend
 * on earlier saves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        [Fact]
        public void ATrialFightIsPlayedOutRoundByRoundAndItsResultShown()
        {
            Town.Enter();
            Town.AddHero(1);
            Town.AddHero(2);
            UITrial trial = Town.Open<UITrial>(town => town.OnClickShiLian());
            int trials = PlayerPrefs.GetInt("Mission3");
            trial.OnClick_fighting_OK();
            PlayerLoop.RunFrames(5);
            // The fight screen plays the rounds until one side falls or the rounds run out.
            Town.FightWithAll();
            // The trial counter has already gone up before the result is left.
            Assert.Equal(trials + 1, PlayerPrefs.GetInt("Mission3"));
            // Thirty frames give the result view time to appear.
            PlayerLoop.RunFrames(30);
            Assert.True(MVC.GetView<UICombatResults>().gameObject.activeInHierarchy);
            MVC.GetView<UICombatResults>().exit();
            // Two hundred frames let the return to town finish before the error check.
            PlayerLoop.RunFrames(200);
            Town.NoErrors();
        }

        [Fact]
        public void AWonTreasureShipChallengeUsesUpAnAttemptWhenTheFightIsLeft()
        {
            Town.Enter();
            Town.AddHero(1);
            UITreasureShip ship = Town.Open<UITreasureShip>(town => town.OnClickXunBaoChuanu());
            int used = PlayerPrefs.GetInt("Consume_GE");
            // The gold tab lists its stages as the ship opens; the player challenges the first.
            ship.GetComponentsInChildren<ChallengeItem>(true).First(row => row.name.EndsWith("(Clone)")).Challenge();
            PlayerLoop.RunFrames(5);
            // A single hero may lose, so the result is kept instead of asserted. With 4 attempts
            // used, a win gives 5 and a loss stays at 4.
            bool won = Town.FightWithAll();
            PlayerLoop.RunFrames(30);
            // Leaving the result counts the attempt, when it was won.
            MVC.GetView<UICombatResults>().exit();
            PlayerLoop.RunFrames(200);
            Assert.Equal(used + (won ? 1 : 0), PlayerPrefs.GetInt("Consume_GE"));
            Town.NoErrors();
        }

        [Fact]
        public void AWonHeroChallengePaysTheHeroPiecesItsRowShows()
        {
            Town.Enter();
            Town.AddHero(1);
            Town.AddHero(2);
            Town.AddHero(3);
            UITreasureShip ship = Town.Open<UITreasureShip>(town => town.OnClickXunBaoChuanu());
            ship.Tolggs[2].isOn = true;
            // The third tab and its challenge button list the hero-piece stages. Stage row 1 is
            // the one read below.
            ship.OnClickChallengeBtn(3);
            PlayerLoop.RunFrames(5);
            ChallengeInfo stage = StaticData.Instance.ChallengeInfo[1];
            // Piece slots 0 and 1 take stage.hero1 and stage.hero2. For example, 10 held plus
            // hero1 of 5 gives 15.
            int pieces1 = Create.Instance.SQLHeroesPieces[0].num, pieces2 = Create.Instance.SQLHeroesPieces[1].num;
            int coins = Saver.GetRes("S_Coins"), diamonds = Saver.GetRes("S_Diamond");
            ship.GetComponentsInChildren<ChallengeItem>(true).First(row => row.name.EndsWith("(Clone)")).Challenge();
            PlayerLoop.RunFrames(5);
            // Stage one is a single knight of level one.
            Assert.True(Town.FightWithAll());
            PlayerLoop.RunFrames(30);
            MVC.GetView<UICombatResults>().exit();
            PlayerLoop.RunFrames(200);
            Assert.Equal(pieces1 + stage.hero1, Create.Instance.SQLHeroesPieces[0].num);
            Assert.Equal(pieces2 + stage.hero2, Create.Instance.SQLHeroesPieces[1].num);
            // Gold and diamonds stay the same because this stage pays only pieces.
            Assert.Equal(coins, Saver.GetRes("S_Coins"));
            Assert.Equal(diamonds, Saver.GetRes("S_Diamond"));
            Town.NoErrors();
        }
    }
}
