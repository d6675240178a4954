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
            Town.StartFightWithAll();
            Assert.Equal(trials + 1, PlayerPrefs.GetInt("Mission3"));

            // The fight screen plays the rounds until one side falls or the rounds run out.
            Assert.True(PlayerLoop.RunUntil(() => DataTools.custom != 0, 20000));
            PlayerLoop.RunFrames(30);
            Assert.True(MVC.GetView<UICombatResults>().gameObject.activeInHierarchy);
            Town.NoErrors();
        }
    
        [Fact]
        public void AWonTreasureShipChallengeUsesUpAnAttemptWhenTheFightIsLeft()
        {
            Town.Enter();
            Town.AddHero(1);
            UITreasureShip ship = Town.Open<UITreasureShip>(town => town.OnClickXunBaoChuanu());
            PlayerPrefs.SetInt("Consume_GE", 0);
            ship.GetComponentsInChildren<ChallengeItem>(true).First().OnClickWhichGoldChallenge(1);
            PlayerLoop.RunFrames(5);
            Town.StartFightWithAll();
            Assert.True(PlayerLoop.RunUntil(() => DataTools.custom != 0, 20000));
            PlayerLoop.RunFrames(30);
            bool won = DataTools.custom == 1;
            // Leaving the result counts the attempt, when it was won.
            MVC.GetView<UICombatResults>().exit();
            PlayerLoop.RunFrames(200);
            Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("Consume_GE"));
            Town.NoErrors();
        }

        [Fact]
        public void InTheOlderFightAFullEnergySkillStrikesEveryLivingEnemyAndSpendsTheEnergy()
        {
            List<GameObject> all = new[] { 1, 7, 8 }.Select(activity =>
            {
                Hero hero = new GameObject("hero" + activity).AddComponent<Hero>();
                hero.Activity = activity;
                hero.MaxHP = 1000;
                hero.HP = 1000;
                hero.Attract = new[] { -1, 100 };
                hero.Skill = "A=150";
                return hero.gameObject;
            }).ToList();
            Hero attacker = all[0].GetComponent<Hero>();
            attacker.InitSkill(null, all);
            attacker.Energy = 150;

            SkillReturn result = attacker.AttEnegy(all);

            // No defence, no crit chance: each enemy loses 150% of the attack and gains 15 energy.
            Assert.Equal(new[] { 7, 8 }, result.isReturnAtt.Keys.OrderBy(id => id));
            Assert.All(all.Skip(1), enemy => Assert.Equal(850, enemy.GetComponent<Hero>().HP));
            Assert.All(all.Skip(1), enemy => Assert.Equal(85, enemy.GetComponent<Hero>().Energy));
            Assert.Equal(0, attacker.Energy);
        }
    }
}
