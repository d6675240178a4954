/*
 * Pooled component base that adds an Init step taking a BaseItemArgs subclass.
 */
using UnityEngine;

public abstract class BaseItem : BaseCache
{
    public abstract void Init(BaseItemArgs args);
}

public abstract class BaseItemArgs
{

}
