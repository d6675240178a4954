/*
 * Groups callback delegate types under one class, so callers can name signatures for hero lists,
 * random hero ids, saved map objects, scroll items, purchase results and plain actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Delegate {
    public delegate void LoadMonsterPlayHero(List<List<PlayHero>> heroes);

    public delegate void RandHero(int[] randId);

    public delegate void LoadPlayHero(List<PlayHero> heroes);

    public delegate void Func();

    public delegate void FuncA(int a);

    public delegate void Function(int a,int b);

    public delegate void FuncClose();

    public delegate void GetSaveObj(Dictionary<int,mapObjDes> objDesc);

    public delegate void ScrollUtilCallBack(GameObject item,int index);

    public delegate void BuyOk(bool state);
}
