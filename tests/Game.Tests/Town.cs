using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The game started once, as the host starts it, for the tests that play it. Its save stays in
    /// one folder; each test enters it again, since other tests point the save elsewhere.
    /// </summary>
    public static class Town
    {
        private static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-town-" + Guid.NewGuid().ToString("N"));
        public static readonly bool Reached;
        public static readonly List<string> StartErrors;
        public static readonly int StartCoins;
        /// <summary>The new player's story: the first line of each page as shown, then whether the town and the guide's first step opened after it.</summary>
        public static readonly List<string> StoryPages = new List<string>();
        public static readonly bool LeaderOpenedAfterStory;
        public static readonly int GuideStepAfterStory;
        public static readonly int GuideStepOnReturn;

        static Town()
        {
            Enter();
            // The host's start.
            Program.Scene0();
            Reached = PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000);
            // The town's panels load over the next frames, as the host lets them.
            PlayerLoop.RunFrames(60);
            StartErrors = UnityEngine.Debug.Errors.ToList();
            StartCoins = PlayerPrefs.GetInt("S_Coins");

            // The new player reads the three pages of the story, then skips the guide that follows.
            OpeningAnimation story = UnityEngine.Object.FindObjectOfType<OpeningAnimation>();
            for (int page = 0; story != null && page < 3; page++)
            {
                PlayerLoop.RunFrames(2);
                StoryPages.Add(story.txt_info[0].text);
                story.OnCilckNext();
            }
            PlayerLoop.RunFrames(5);
            LeaderOpenedAfterStory = MVC.GetView<UILeader>().gameObject.activeInHierarchy;
            GuideStepAfterStory = PlayerPrefs.GetString("BeginnerGuide") == "true" ? PlayerPrefs.GetInt("GuideId") : 0;
            FollowTheGuide();
            // Back in the town after the tour (from the castle), the guide's next part opens by its title.
            UILeader town = MVC.GetView<UILeader>();
            town.OnClickOffce();
            PlayerLoop.RunFrames(5);
            MVC.GetView<UIOffice>().onClickHide();
            PlayerLoop.RunFrames(30);
            GuideStepOnReturn = PlayerPrefs.GetString("BeginnerGuide") == "true" ? PlayerPrefs.GetInt("GuideId") : 0;
            // The heroes part ends sending the player, who has no hero, to the activities' hero
            // gift and the warehouse's summon; back in the town from the gift, the buildings part
            // opens.
            FollowTheGuide();
            town.OnClickWoderfulActivit();
            PlayerLoop.RunFrames(5);
            UIWoderfulActivi activities = MVC.GetView<UIWoderfulActivi>();
            Tap(activities.TabViewPoint.GetComponentsInChildren<UIWActiviItem>().Single(row => row.TxtTitle.text == "英雄降临见面礼").Btn);
            PlayerLoop.RunFrames(10);
            activities.OnclickBack();
            PlayerLoop.RunFrames(30);
            FollowTheGuide();
            // In the warehouse the gift's pieces, the only ones held, summon a hero; back in the
            // town, the map part opens and sets out with that hero.
            town.OnClickCangKu();
            PlayerLoop.RunFrames(5);
            UICangku warehouse = MVC.GetView<UICangku>();
            warehouse.showTab(3);
            PlayerLoop.RunFrames(10);
            Tap(warehouse.tabViewPoint.GetComponentsInChildren<UIComItem>().Single().GetComponent<UnityEngine.UI.Button>());
            PlayerLoop.RunFrames(5);
            Tap(UnityEngine.Object.FindObjectsOfType<UIHeroPieParticulars>().Last().CallBtn);
            FirstHero = Create.Instance.SQLhero.Keys.SingleOrDefault();
            warehouse.OnclickBack();
            PlayerLoop.RunFrames(30);
            FollowTheGuide();
            SetOutWith = PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 3000) ? Saver.LoadWitch("mapAllHero").Keys.ToList() : null;
            PlayerLoop.RunFrames(100);
            // The guide's later parts are skipped, as the player may, and with nothing gathered
            // the portal leads back to the town.
            UnityEngine.Object.FindObjectsOfType<BeginnerGuide>().ToList().ForEach(guide => guide.Close());
            WalkHome(GameObject.FindGameObjectWithTag("Player").GetComponent<player>());
            // The town's day-start work (half a second on) is done, and a frame writes the save, as
            // tests that read another save folder read files.
            PlayerLoop.RunFrames(60);
            StartErrors.AddRange(UnityEngine.Debug.Errors.Skip(StartErrors.Count));
        }

        /// <summary>The guide's steps as the new player was led through them, to where it ended.</summary>
        public static readonly List<int> GuideSteps = new List<int>();
        /// <summary>The hero the new player summoned on the guide's word, and the heroes the guide's map part set out with.</summary>
        public static readonly int FirstHero;
        public static readonly List<int> SetOutWith;

        /// <summary>The new player follows the part of the guide that is open: a tap on each dialogue, and on each button it points at, which is shown.</summary>
        private static void FollowTheGuide()
        {
            UILeader town = MVC.GetView<UILeader>();
            BeginnerGuide guide = MVC.GetView<BeginnerGuide>();
            // The building dialog's OK, after each building's row.
            Action ok = () => UnityEngine.Object.FindObjectsOfType<UIOfficeUpdAlert>().Last().OnClickOk();
            Dictionary<int, Action> buttons = new Dictionary<int, Action>
            {
                { 2, () => town.OnClickOffce() },
                // The castle's rows to build: the territory, the farm and the houses each head the
                // list in turn, and the market follows the tavern.
                { 3, () => Tap(OfficeRow(0, 1).m_But) },
                { 4, ok },
                { 5, () => Tap(OfficeRow(0, 2).m_But) },
                { 6, ok },
                { 7, () => Tap(OfficeRow(0, 3).m_But) },
                { 8, ok },
                { 9, () => Tap(OfficeRow(1, 5).m_But) },
                { 10, ok },
                { 11, () => MVC.GetView<UIOffice>().onClickHide() },
                { 12, () => { Shown(town.lingdi[0].GetComponent<UnityEngine.UI.Button>()); town.OnClickWorker(); } },
                // The farm's row, the second, shows its plus button.
                { 13, () => { Territory_workersArgs farm = MVC.GetView<UITerritory>().workers[1]; Xunit.Assert.True(farm.btn_workersAdd.activeInHierarchy); farm.addWorkers(1); } },
                { 15, () => MVC.GetView<UITerritory>().OnClickTerritory() },
                { 16, () => town.OnClickGoldPointing() },
                { 17, () => UnityEngine.Object.FindObjectsOfType<UIGoldPointing>().Last().OnCilckFreeBtn() },
                // The furnace's roll is watched to its end before leaving.
                { 18, () => { PlayerLoop.RunFrames(120); UnityEngine.Object.FindObjectsOfType<UIGoldPointing>().Last().Hide(); } },
                { 19, () => { Shown(town.shichang[0].GetComponent<UnityEngine.UI.Button>()); town.OnClickShiChang(); } },
                // The market keeps its fifth slot for the guide.
                { 20, () => Tap(MVC.GetView<UIBazaar>().GetComponentsInChildren<BazaarItem>(true).Where(slot => slot.name.EndsWith("(Clone)")).ElementAt(4).btn_Buy) },
                { 21, () => Tap(UnityEngine.Object.FindObjectsOfType<UIBazaarWidow>().Last().Btn) },
                { 22, () => MVC.GetView<UIBazaar>().onClickHide() },
                // The heroes part shows the hero page, the buildings part the castle.
                { 27, () => town.OnClickHero() },
                { 29, () => MVC.GetView<UIHeroPage>().OnclickBack() },
                { 39, () => town.OnClickOffce() },
                { 41, () => MVC.GetView<UIOffice>().onClickHide() },
                // The map part: the map screen, the first map's flag, the hero in the hero pick, and off.
                { 58, () => town.OnClickZhengZhan() },
                { 59, () => Tap(MVC.GetView<UIMap>().Flag("1")) },
                { 60, () => Tap(MVC.GetView<UIMapHero>().scrollUtil.content.GetComponentsInChildren<UIComItem>().Single().GetComponent<UnityEngine.UI.Button>()) },
                { 63, () => MVC.GetView<UIMapHero>().OnClickToPlay() },
            };
            for (int taps = 0; PlayerPrefs.GetString("BeginnerGuide") == "true" && guide.gameObject.activeInHierarchy && taps < 40; taps++)
            {
                int step = PlayerPrefs.GetInt("GuideId");
                GuideSteps.Add(step);
                if (buttons.ContainsKey(step)) buttons[step](); else guide.OnClickOutside();
                PlayerLoop.RunFrames(60);
            }
        }

        /// <summary>The castle's building row at this place in its list, which must be of this kind.</summary>
        private static BuildTtem OfficeRow(int place, int kind)
        {
            BuildTtem row = MVC.GetView<UIOffice>().GroupItem.transform.GetChild(place).GetComponent<BuildTtem>();
            Xunit.Assert.Equal(kind, row.type);
            return row;
        }

        private static void Shown(UnityEngine.UI.Button button)
        {
            Xunit.Assert.True(button.enabled && button.gameObject.activeInHierarchy, button.name + " is not shown");
        }

        private static void Tap(UnityEngine.UI.Button button)
        {
            Shown(button);
            button.onClick.Invoke();
        }

        /// <summary>Back to the town's save, with no errors logged yet.</summary>
        public static void Enter()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, SaveDir);
            UnityEngine.Debug.Errors.Clear();
        }

        /// <summary>A hero of the static table joins the save, as the tavern's draw adds one; its ID.</summary>
        public static int AddHero(int tableID)
        {
            AboutHeroArgs about = DataTools.GetAboutHeroDes(tableID);
            string[] stats = { tableID + "", about.m_star + "", about.m_heroProperty[0] + "", about.m_heroProperty[1] + "", about.m_heroProperty[2] + "", about.m_heroProperty[3] + "" };
            Create.Instance.InsertIntoSQL2("Hero", new[] { "tableID", "star", "hp", "attract", "def", "speed" }, new Dictionary<int, string[]> { { 0, stats } }, new[] { about });
            return Create.Instance.SQLhero.Keys.Max();
        }

        public static T View<T>() where T : View
        {
            Enter();
            return MVC.GetView<T>();
        }

        /// <summary>Nothing was logged as an error since the test entered.</summary>
        public static void NoErrors()
        {
            Xunit.Assert.True(UnityEngine.Debug.Errors.Count == 0, string.Join("\n", UnityEngine.Debug.Errors));
        }

        /// <summary>Clicks the item window's button with this label, as the player does.</summary>
        public static void ClickWindow(string label)
        {
            showWindows window = MVC.GetView<showWindows>();
            UnityEngine.UI.Button button = window.GetComponentsInChildren<UnityEngine.UI.Button>(true)
                .Last(b => b.GetComponentsInChildren<UnityEngine.UI.Text>(true).Any(t => t.text == label));
            button.onClick.Invoke();
        }

        /// <summary>The detail screen of a hero, opened as the hero page opens it.</summary>
        public static GameObject HeroDetail(int id)
        {
            GameObject detail = PrefabsKey.Load(PrefabsKey.UIHeroDes);
            MVC.SendEvent("EB_HeroDes", new BackpackArgs { table = 1, ID = id });
            PlayerLoop.RunFrames(20);
            return detail;
        }

        /// <summary>Every hero listed in the open line-up is tapped in, the fight starts and is played to the end the fight screen shows; whether it was won.</summary>
        public static bool FightWithAll()
        {
            UIHeroPlay lineUp = MVC.GetView<UIHeroPlay>();
            foreach (UIComItem hero in lineUp.GetComponentsInChildren<UIComItem>(true).ToList())
                hero.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            lineUp.OnClickPlay();
            Xunit.Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UIFight>() != null && !MVC.GetView<UIFight>().FightOk, 600));
            Xunit.Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UIFight>().FightOk, 20000));
            return DataTools.custom == 1;
        }

        /// <summary>Taps a treasure-ship row's challenge button.</summary>
        public static void Challenge(this ChallengeItem row)
        {
            ((UnityEngine.UI.Button)typeof(ChallengeItem).GetField("Btn_Challenge", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(row)).onClick.Invoke();
        }

        /// <summary>The texts of the toasts the popup layer shows now.</summary>
        public static List<string> Toasts()
        {
            return MVC.GetView<UITips>().GetComponentsInChildren<playEndDelete>().SelectMany(toast => toast.GetComponentsInChildren<UnityEngine.UI.Text>(true)).Select(text => text.text).Where(text => !string.IsNullOrEmpty(text)).ToList();
        }

        /// <summary>The player spends this much of a resource through the game's E_ReduceResource, refused when it is short.</summary>
        public static void Spend(string resource, int amount)
        {
            MVC.SendEvent("E_ReduceResource", new ReduceResourceArgs { id = -1, eventName = string.Empty, resNum = new Dictionary<string, int> { { resource, amount } } });
        }

        /// <summary>The player gains these resources, as the game's grants give them (a negative spend).</summary>
        public static void Grant(string resource, int amount)
        {
            Spend(resource, -amount);
        }

        /// <summary>Frames run until the alchemy furnace is idle and its paid button live, as the player waits to tap again.</summary>
        public static void AwaitFurnace(UIGoldPointing alchemy)
        {
            Spine.AnimationState furnace = alchemy.GetGold.GetComponent<Spine.Unity.SkeletonAnimation>().state;
            Xunit.Assert.True(PlayerLoop.RunUntil(() => alchemy.btn_2.GetComponent<UnityEngine.UI.Button>().enabled && (furnace.GetCurrent(0) == null || furnace.GetCurrent(0).Animation.Name == "idl"), 2000));
        }

        /// <summary>A hero is fed soul stones a hundred at a tap in its detail screen, to the level given.</summary>
        public static void Train(int id, int level)
        {
            GameObject detail = HeroDetail(id);
            HeroLv levels = detail.GetComponentInChildren<HeroLv>(true);
            Grant("S_War1", 3000);
            while (levels.useExpNum[0] != 100) levels.OnClickUseNum(0);
            for (int tap = 0; tap < 30 && Create.Instance.SQLhero[id].lv < level; tap++)
            {
                levels.expStone[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                PlayerLoop.RunFrames(5);
            }
            detail.GetComponent<UIHeroDes>().OnClickHide();
            PlayerLoop.RunFrames(5);
        }

        /// <summary>The button of this map's flag on the map screen.</summary>
        public static UnityEngine.UI.Button Flag(this UIMap map, string name)
        {
            return map.parentTrans.GetComponentsInChildren<Checkpoint>().Single(flag => flag.number.text == DataTools.MapId(name)).GetComponent<UnityEngine.UI.Button>();
        }

        /// <summary>The player steps off the portal and back onto it, which with nothing gathered leads straight to the town; whether the town was reached.</summary>
        public static bool WalkHome(player walker)
        {
            walker.AutoMove(3, 1);
            PlayerLoop.RunFrames(200);
            walker.AutoMove(1, 1);
            bool home = PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000);
            PlayerLoop.RunFrames(60);
            return home;
        }

        /// <summary>Game time passes: the given seconds at sixty times the speed, a frame at a time.</summary>
        public static void Pass(int seconds)
        {
            Time.timeScale = 60;
            PlayerLoop.RunFrames(seconds + 10);
            Time.timeScale = 1;
        }

        /// <summary>A screen opened from the town as the player opens it, a few frames on.</summary>
        public static T Open<T>(Action<UILeader> click) where T : View
        {
            click(View<UILeader>());
            PlayerLoop.RunFrames(5);
            return MVC.GetView<T>();
        }
    }
}
