/*
 * Execute casts the data to UnlockArgs and fetches GameModel, and GetRandomRoleIndex always
 * returns 0.
 */
using UnityEngine;

public class UnlockRoleCommand : Controller {
	
	public override void Execute (object data) {
		UnlockArgs args = (UnlockArgs)data;
		GameModel gameModel = GetModel<GameModel>();
	}
	
	private int GetRandomRoleIndex()
	{
		int index = 0;
		return index;
	}
}
