using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary that a prefab can hold: Unity keeps it as its keys and values, set in the
/// editor, and the game reads it as a dictionary.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
