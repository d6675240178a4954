using UnityEngine;

/// <summary>
/// The place of a store item in the store's order, highest first.
/// </summary>
public class PropArgs : MonoBehaviour
{
	public int rank;
}
