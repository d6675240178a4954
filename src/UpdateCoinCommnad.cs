/*
 * Mapped to E_UpdateCoin, its Execute only casts the data to ResourceArgs and gets GameModel.
 */
using UnityEngine;

public class UpdateCoinCommnad : Controller {

	public override void Execute (object data) {

		GameModel gameModel = GetModel<GameModel>();			
		ResourceArgs _resourceArgs = (ResourceArgs)data;
	}
}
