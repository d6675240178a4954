/*
 * Bootstraps the game by registering GameModel and the event-to-command mappings, then making sure
 * every panel in PanelLoading.InitPanel exists and registering its View components. Next it sets
 * Game.SysTime to Unix seconds, preferring a web server's Date header when the network is
 * reachable and falling back to Saver.GetNowTime. Only after the time is set does it load scene 1.
 */
using UnityEngine;
using System.IO;
using System;
using System.Net;


public class StartUpCommand : Controller {
	public override void Execute (object data) {

		RegisterModel (new GameModel ());
		RegisterController ("E_ExitScene", typeof(ExitSceneCommand));
		RegisterController ("E_UILeader", typeof(StartGameCommand));
		RegisterController ("E_UpdateCoin", typeof(UpdateCoinCommnad));
		RegisterController ("E_ReduceResource", typeof(ReduceResourceCommand));


		foreach(int panelId in PanelLoading.InitPanel.Keys){
			Component[] group;
			// Each entry is laid out as [tag, object name, prefab path], and a null tag means the
			// panel is a root object found by name.
			if(PanelLoading.InitPanel[panelId][0]!=null){
				if( GameObject.FindGameObjectWithTag(PanelLoading.InitPanel[panelId][0]).transform.Find(PanelLoading.InitPanel[panelId][1])){
					group = GameObject.FindGameObjectWithTag(PanelLoading.InitPanel[panelId][0]).transform.Find(PanelLoading.InitPanel[panelId][1]).GetComponents(typeof(View));
				}else{
					// The panel is missing under its tagged parent, so the prefab is loaded from
					// Resources and given the expected name so later Find calls succeed. It is
					// then parented with unit scale at the origin.
					GameObject prefabObj = GameObject.Instantiate (Resources.Load<GameObject>(PanelLoading.InitPanel[panelId][2]))as GameObject;
					prefabObj.name = PanelLoading.InitPanel[panelId][1];
					prefabObj.transform.SetParent(GameObject.FindGameObjectWithTag(PanelLoading.InitPanel[panelId][0]).transform);
					prefabObj.transform.localScale = Vector2.one;
					prefabObj.transform.localPosition = Vector3.zero;
					// Only the Notification panel starts visible, and the other panels are created
					// inactive.
					if(PanelLoading.InitPanel[panelId][1] == "Notification"){
						prefabObj.SetActive(true);
					}else{
						prefabObj.SetActive(false);
					}
					group = prefabObj.GetComponents(typeof(View));
				}
				
			}
			else{
				group = GameObject.Find(PanelLoading.InitPanel[panelId][1]).GetComponents(typeof(View));
			}

			for (int i = 0; i < group.Length; i++) {
				View mediator = (View)(object)group[i];
				RegisterView(mediator);
			}
		}
		// Scene 1 is loaded in either branch.
		if(Application.internetReachability != NetworkReachability.NotReachable)//判断网络
			Loom.RunAsync (()=>{
				long i =0;
				WebRequest wr = null;
				WebResponse response = null;
				WebHeaderCollection header = null;
				string sWebRespDate = string.Empty;
				try
				{
					wr = WebRequest.Create("http://www.baidu.com");
					wr.Timeout=3000;//加载超时时间
					wr.Credentials = CredentialCache.DefaultCredentials;     //解决(407)错误，要求进行代理身份验证
					response = wr.GetResponse();
					header = response.Headers;
					foreach (string key in header.AllKeys)
					{
						if (key == "Date")    //“Date“是WEB服务器上的时间
						{
							sWebRespDate = header[key];
						}
					}                        
					// The Date header is parsed, converted to UTC and measured from the 1970
					// epoch, so a header one day past the epoch yields 86400.
					sWebRespDate = Convert.ToDateTime(sWebRespDate).ToString("yyyy-MM-dd HH:mm:ss");
					DateTime dt_1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
					TimeSpan toNow = (Convert.ToDateTime(sWebRespDate).ToUniversalTime()) - dt_1970;
					i = Convert.ToInt64(toNow.TotalSeconds);
					
				}
				catch(Exception)
				{
					//未提示任何异常
				}
				finally
				{
					if (wr != null)
						wr.Abort();
					if (response != null)
						response.Close();
					if (header != null)
						header.Clear();
				}
				
				// A value still at 0 means the request or parse threw, because the catch leaves i
				// untouched, so the saved local time is used instead.
				if(i==0){
					i = Saver.GetNowTime();
				}
				Singleton<Game>.Instance.SysTime = i;
				Debug.Log ("===系统时间==="+Singleton<Game>.Instance.SysTime);
				// Scene loading uses the Unity API, so it is queued back onto the main thread.
				Loom.QueueOnMainThread(()=>{
					Singleton<Game>.Instance.LoadScene(1);
				});
			});
		else{
			Singleton<Game>.Instance.SysTime = Saver.GetNowTime();
			Debug.Log ("===系统时间==="+Singleton<Game>.Instance.SysTime);
			Singleton<Game>.Instance.LoadScene(1);
		}
	}
}
