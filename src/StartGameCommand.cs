/*
 * Controller subclass whose Execute does nothing, though StartUpCommand maps E_UILeader to it.
 */
using UnityEngine;

public class StartGameCommand : Controller {
	
	public override void Execute (object data) {
	}
}
