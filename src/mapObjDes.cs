using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Per-tile map object record; x and y are grid cells compared against the player's current tile,
/// and fightId lists the enemy groups used to build a battle.
/// </summary>
public class mapObjDes {

	public int buildId;//建筑id 建筑表
	public int monsterId;//怪物id  怪物表
	public List<int> monsterLv;//怪物等级  根据怪物的数量
	public int x;
	public int y;
	public string prefabName;//预设名  根据建筑的类型读取预设 怪物 建筑
	public string prefabAnimName;//预设3d动画名

	public List<int> fightId;

	public GameObject gameObj;
	public string objName;//物体名
	public string eventName;//物体功能
	public int order;//battle,task,buff,event

	public int progPoint;//战斗进度

	public long timeCreate;//物体生成时间

	public int time;// 临时物体存在时间 

	public int addtype;//增加魔力的方式
	public int addNum;//增加魔力的数值

	public int lv;

	public List<List<fAward>> Award;

}
