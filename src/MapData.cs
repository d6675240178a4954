/*
 * Plain data types for a level: its name, card image, background and road resources, starting
 * score, holder and path points, and the enemy waves.
 */
using System.Collections.Generic;

public class E_Level
{
    public string Name;
    public string CardImage;
    public string Background;
    public string Road;
    public int InitScore;

    public List<E_Point> Holders = new List<E_Point>();
    public List<E_Point> Path = new List<E_Point>();
    /// <summary>
    /// Each round pairs a monster ID with how many of it appear.
    /// </summary>
    public List<E_Round> Rounds = new List<E_Round>();
}

public class E_Point
{
    public int X;
    public int Y;

    public E_Point(int x, int y)
    {
        X = x;
        Y = y;
    }
}

public class E_Round
{
    public int MonsterID;
    public int Count;

    public E_Round(int id, int count)
    {
        MonsterID = id;
        Count = count;
    }
}
