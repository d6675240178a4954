/*
 * Keeps a running game clock in whole seconds since the Unix epoch and checks map war timers
 * against it. Awake seeds the clock from network time when a connection is reported, falling back
 * to the device time from Saver. It then loads the saved war timers and starts a coroutine. Each
 * pass of that coroutine adds one to the clock, resyncs it when connectivity changes, waits one
 * second, and then checks every war timer, raising events for finished ones and for progress on
 * the current map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System;

/// <summary>
/// 管理资源时间的shaw和研究院以及外交战争时间
/// </summary>
public class ResourcesTime : Singleton<ResourcesTime>
{


	public List<warCdDes> allMapWarTime;
	public long GameResourcesTime;
	private long researchTime;
	public bool network = false;
	
	public Camera cam;

	protected override void Awake ()
	{

		if (Application.internetReachability == NetworkReachability.NotReachable) {

			GameResourcesTime = Saver.GetNowTime ();
			network = false;
			
		} else {

			GameResourcesTime = GetRegisterNetworkTime ();
			// A failed network fetch returns 0, so any value that is not positive falls back to
			// the local clock.
			if (GameResourcesTime <= 0) {
				GameResourcesTime = Saver.GetNowTime ();
				
			}
			network = true;

		}



		allMapWarTime = new List<warCdDes> ();
		allMapWarTime = Saver.GetWarTime (allMapWarTime);

		backgroundResearch ();
		
	}




	/// <summary>
	/// 买会本地的注册时间
	/// </summary>
	public long GetRegisterTime ()
	{

		
		// Counts UTC seconds since 1970-01-01; a moment 100 seconds past that midnight gives 100.
		return Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
	
	}



	/// <summary>
	/// 获取网络时间
	/// </summary>
	public static long GetRegisterNetworkTime ()
	{

		// Once the Game singleton's SysTime is positive, it is returned and no request is made.
		// Otherwise the method reads the HTTP Date header of a fixed web address with a 3000 ms
		// timeout, converts it to UTC seconds since the epoch and caches the result in SysTime. If
		// the header is missing, the string stays empty and Convert.ToDateTime throws; that
		// exception, like any other here, is swallowed and the method returns 0.
		long currObjSecret = 0;

		if (Singleton<Game>.Instance.SysTime > 0) {
			return Singleton<Game>.Instance.SysTime;
		}

		WebRequest wrt = null;
		WebResponse wrp = null;
		WebHeaderCollection whc = null;
		string strdt = string.Empty;
		try {
			wrt = WebRequest.Create("http://www.baidu.com");
			wrt.Timeout = 3000;
			wrt.Credentials = CredentialCache.DefaultCredentials;
			wrp = wrt.GetResponse();
			whc = wrp.Headers;
			foreach (string s in whc.AllKeys)
			{
				if (s == "Date")
				{
					strdt = whc[s];
				}
				
				
			}
			strdt = Convert.ToDateTime(strdt).ToString("yyyy-MM-dd HH:mm:ss");
			DateTime dtCode = new DateTime(1970,1,1,0,0,0,0);
			TimeSpan toNow = Convert.ToDateTime(strdt).ToUniversalTime() - dtCode;
			currObjSecret = Convert.ToInt64(toNow.TotalSeconds);
			if (currObjSecret ==0){
				currObjSecret = Saver.GetNowTime();
			}
			Singleton<Game>.Instance.SysTime = currObjSecret;

		} catch (Exception) {

		} 
		finally {
			if (wrt != null)
				wrt.Abort();
			if (wrp != null)
				wrp.Close();
			if (whc != null)
				whc.Clear();
		}
		return currObjSecret;
		
	}

private static string GetWebClient (String url)  
		{  
			string content = string.Empty;  
			//创建WebClient实例myWebClient  
			WebClient myWebClient = new WebClient();  
			System.IO.Stream myStream = myWebClient.OpenRead(url);  

			System.IO.StreamReader sr = new System.IO.StreamReader(myStream, System.Text.Encoding.GetEncoding("utf-8"));  
			content = sr.ReadToEnd();  
			myStream.Close();  

			return content;  
		}  

	public void backgroundResearch ()
	{
		StartCoroutine (RegisterTime ());
		
		
		
		
	}


	/// <summary>
	/// 动态获取是网络时间还是本地时间
	/// </summary>
	/// <returns>The time.</returns>
	public static long GetTime ()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {

			return Saver.GetNowTime ();
			
		} else {
			return GetRegisterNetworkTime ();

		}
	}

	private IEnumerator RegisterTime ()
	{
		
		while (true) {

			// The clock is advanced once per pass instead of being re-read, so each loop counts as
			// exactly one second.
			GameResourcesTime++;

			collegeCD ();
			if (Application.internetReachability == NetworkReachability.NotReachable && network) {

				GameResourcesTime = Saver.GetNowTime ();
				network = false;
				
			} else if (Application.internetReachability != NetworkReachability.NotReachable && !network) {
				GameResourcesTime = GetRegisterNetworkTime ();
				if (GameResourcesTime <= 0) {
					GameResourcesTime = Saver.GetNowTime ();
				}
				network = true;

			}

			yield return new WaitForSeconds (1);
			
			warCD ();

			
		}
	}

	/// <summary>
	/// 1秒执行一次判断战争是否执行完毕;
	/// </summary>
	private void warCD ()
	{

		// Walks backwards so that removing the entry at index i leaves the indices still to visit
		// unchanged.
		for (int i=allMapWarTime.Count - 1; i>=0; i--) {


			// The events carry a field-by-field copy, so the payload is a separate object from the
			// removed list entry.
			warCdDes wcd = new warCdDes ();

			wcd.mapName = allMapWarTime [i].mapName;

			wcd.x = allMapWarTime [i].x;

			wcd.y = allMapWarTime [i].y;

			wcd.startCd = allMapWarTime [i].startCd;

			wcd.time = allMapWarTime [i].time;

			wcd.addType = allMapWarTime [i].addType;

			wcd.addNum = allMapWarTime [i].addNum;

			string[] strs = Saver.GetTimeFormatAndMapComplete (allMapWarTime [i].startCd, wcd.time);
			// strs[0], parsed as an int, decides the outcome. Zero or less removes the timer and
			// sends startCd + time (e.g. 1000 + 300 = 1300) with the territory event. A positive
			// value sends E_CDReduce only when the timer's map equals Saver.Checkpoint.
			if (int.Parse (strs [0]) <= 0) {//当剩余时间小于0的时候;
				allMapWarTime.Remove (allMapWarTime [i]);
				MVC.SendEvent ("E_CDComplete",wcd);//战争完成
				MVC.SendEvent ("EB_Territory_mapwar", wcd.startCd + wcd.time);
			} else if (allMapWarTime [i].mapName == Saver.Checkpoint && int.Parse (strs [0]) > 0) {//否则当地图的名称和存储的名称一直的时候进行cd减少

				MVC.SendEvent ("E_CDReduce",wcd);
			}
			
		}


	
		// Hands the possibly pruned list back to Saver after every check, including passes where
		// nothing changed.
		Saver.SetWarTime( allMapWarTime, null, 0, 0, 0, 0,0);
		
	}

	/// <summary>
	/// 研究院时间相关(已取消,为了优化而存在,改用按照功能开启时间来判断)
	/// </summary>
	private void collegeCD ()
	{
		List<long> CD = Saver.GetResearchStartTime (0);
		
		int research = System.Convert.ToInt32 (CD [1]);
		if (research != 0 && Singleton<Game>.Instance.Create.SQLCollege [research].research == 2) {
			
		}
		
		
	}

	public void  Research ()
	{
		
		
		
		List<long> CD = Saver.GetResearchStartTime (0);
		
		// CD must hold at least two entries: CD[1] is the SQLCollege key, and CD[0] is copied into
		// researchTime when that entry's research value is 3.
		int research = System.Convert.ToInt32 (CD [1]);
		
		
		if (Singleton<Game>.Instance.Create.SQLCollege [research].research == 3) {
			researchTime = CD [0];
			
		}
		
	}

	



}
