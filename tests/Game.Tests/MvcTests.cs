using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MvcTests : EngineTest
    {
        [Fact]
        public void EventReachesAttendingViewUntilItIsDestroyed()
        {
            MissionProgress view = new GameObject("MissionProgress").AddComponent<MissionProgress>();
            MVC.RegisterView(view);

            MVC.SendEvent("E_AddMissionProgress", 3);
            MVC.SendEvent("E_AddMissionProgress", 3);
            MVC.SendEvent("E_SomethingElse", 3);
            Assert.Equal(2, PlayerPrefs.GetInt("Mission3"));

            Object.Destroy(view.gameObject);
            PlayerLoop.RunFrames(1);
            MVC.SendEvent("E_AddMissionProgress", 3);
            Assert.Equal(2, PlayerPrefs.GetInt("Mission3"));
            Assert.False(MVC.Views.ContainsKey("V_MissionProgress"));
        }
    }
}
