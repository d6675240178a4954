/*
 * Base for pooled components; CacheUtil calls Reset when an object is taken from its pool.
 */
using UnityEngine;

public abstract class BaseCache : MonoBehaviour
{
    public abstract void Reset();
}
