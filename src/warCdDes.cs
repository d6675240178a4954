/*
 * Plain record of one map war timer; finishing it sends startCd plus time.
 */
using UnityEngine;

public class warCdDes
{

    public string mapName;

    public int  x;

    public int y;

    public long startCd;

    public int time;

    public int addType;

    public int addNum;

    
}
