/*
 * Controller subclass whose Execute override has an empty body.
 */
using UnityEngine;

public class UpdateScoreCommand : Controller {
	
	public override void Execute (object data) {
	}
}
