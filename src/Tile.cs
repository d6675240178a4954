/*
 * Holds a tile's grid position, whether it can hold something and any extra payload, plus event
 * arguments that pair a clicked tile with the mouse button.
 */
using System;

public class E_Tile
{
    public int X;
    public int Y;
    public bool CanHold;
    public object Data;

    public E_Tile(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>
    /// The text shows position and CanHold but leaves out Data.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[X:{0}, Y:{1}, CanHold:{2}]", X, Y, CanHold);
    }
}

public class TileClickEventArgs : EventArgs
{

    public int MouseButton;
    public E_Tile Tile;

    public TileClickEventArgs(int mouseButton, E_Tile tile)
    {
        MouseButton = mouseButton;
        Tile = tile;
    }
}
