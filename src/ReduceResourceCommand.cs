/*
 * Tries to spend the resources in ReduceResourceArgs and reports the result on res.eventName. With
 * isTurReduce the model returns the amounts spent; otherwise it returns only a bool. Failure sends
 * Consts.ReduceFail and returns early, while success sends res.id, sends S_UpdateRes and ends with
 * EB_ResAndMoneyUpd.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReduceResourceCommand : Controller {
	public override void Execute (object data) {
		GameModel gameModel = GetModel<GameModel>();	
		ReduceResourceArgs res = (ReduceResourceArgs)data;
		if (res.isTurReduce) {
			Dictionary<string, int> dic = gameModel.HaveEnoughResourece (res);
			// An empty dictionary means the spend failed, and the return below means
			// EB_ResAndMoneyUpd is not sent.
			if (dic.Count == 0) {//资源不足（这个是用来告诉界面显示状态的） 这部分是失败的情况
				if (res.eventName != null && res.eventName != string.Empty) {
					if (res.joinScene != null) {//层数获取宝箱
						// With joinScene the reply is a two-string array, so the fail code is
						// turned into text to sit beside the scene name.
						string[] m = new string[]{Consts.ReduceFail + string.Empty, res.joinScene};
						
						MVC.SendEvent (res.eventName, m);
					}
					else{//消息回传
						MVC.SendEvent (res.eventName, Consts.ReduceFail);
					}
				}
				return;
			}
			else {
				if (res.joinScene != null) {//层数获取宝箱
					string[] m = new string[]{ res.id + string.Empty,res.joinScene};
					MVC.SendEvent (res.eventName, m);
				}
				else{//消息回传
					MVC.SendEvent (res.eventName, res.id);
				}
				MVC.SendEvent ("S_UpdateRes", dic);
//                外出招募暂时1只算一次钩子
				if (dic.ContainsKey ("S_Diamond") && res.resNum["S_Diamond"] > 0) {
					SQLSevenActivity sql_7 = Singleton <Game>.Instance .Create.SQLSevenActivity[1];
					int xunBaoChallengs = res.resNum["S_Diamond"];
					//外出招募需要x钻石
					Singleton <Game>.Instance .Create.ModifySQL("SevenActivity",new string[]{"ConsumeDiamond"},new string[]{string.Empty+(sql_7.consumeDiamond+xunBaoChallengs)},"ID","=",string.Empty+1);
				}
			}
		} else {
			if (gameModel.HaveEnoughResourece2 (res) == false) {//资源不足（这个是用来告诉界面显示状态的） 这部分是失败的情况
				if (res.eventName != null && res.eventName != string.Empty) {
					MVC.SendEvent (res.eventName, Consts.ReduceFail);
				}
				return;
			} else {
				MVC.SendEvent (res.eventName, res.id);
				MVC.SendEvent ("S_UpdateRes");
			}
		}
		
		MVC.SendEvent ("EB_ResAndMoneyUpd");


	}
}
