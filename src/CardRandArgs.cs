/*
 * Pairs a scope value with an id, with no logic.
 */
using UnityEngine;

public class CardRandArgs
{
    public int scope;
    public int id;
}
