/*
 * Runs when a scene is left. For scene index 2 it walks every PanelLoading.FightPanel entry, finds
 * that panel object and calls UnRegisterEvents on each View component on it. For any index it then
 * clears the game's cache util, unloads unused Resources assets and forces a garbage collection.
 */
using UnityEngine;

public class ExitSceneCommand : Controller {
	
	public override void Execute (object data) {

		SceneArgs args = data as SceneArgs;

		switch (args.SceneIndex) {
		case 0: break;
		case 1: //离开欢迎界面，销毁所有界面元素事件
			break;
		case 2://离开主城事件
			foreach(int panelId in PanelLoading.FightPanel.Keys){
				Component[] group;
				// Entry [0] is a tag and [1] an object name: with a tag the panel is looked up as
				// a child of the tagged object, and without one it is found by name anywhere.
				if(PanelLoading.FightPanel[panelId][0]!=null){
					 group = GameObject.FindGameObjectWithTag(PanelLoading.FightPanel[panelId][0]).transform.Find(PanelLoading.FightPanel[panelId][1]).GetComponents(typeof(View));
				}
				else{
					 group = GameObject.Find(PanelLoading.FightPanel[panelId][1]).GetComponents(typeof(View));
				}
				
				for (int i = 0; i < group.Length; i++) {
					View mediator = (View)(object)group[i];
					mediator.UnRegisterEvents ();
				}
			}
			break;
		case 3:
			//离开世界
			foreach(int panelId in PanelLoading.MapPanel.Keys){
			}
			break;
		}


		//GC回收
		UnityEngine.Object[] obj = Resources.FindObjectsOfTypeAll (typeof(Material));
		
		for(int i=0;i<obj.Length;i++){
			obj[i]=null;
		}
		UnityEngine.Object[] tex = Resources.FindObjectsOfTypeAll(typeof(Texture));
		for(int i=0;i<tex.Length;i++){
			tex[i] = null;
		}
		Singleton<Game>.Instance.cacheUtil.Clear();
		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}
}
