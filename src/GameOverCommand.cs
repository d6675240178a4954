/*
 * Controller subclass whose Execute override ignores its data and does nothing.
 */
using UnityEngine;

public class GameOverCommand : Controller {

	public override void Execute (object data) {

	}
}
