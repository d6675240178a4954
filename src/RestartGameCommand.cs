/*
 * Despawns every pooled object, then loads scene 1.
 */
using UnityEngine;

public class RestartGameCommand : Controller {
	
	public override void Execute (object data) {
		Singleton<ObjectPool>.Instance.UnspawnAll();
		Singleton<Game>.Instance.LoadScene(1);
	}
}
