/*
 * Holds one shared message-key constant used to ask for a return to the main screen.
 */
using UnityEngine;

namespace Fenvevex.Game.Key{
	public class ComKey :MonoBehaviour
	{
		public const string BACK_MAIN_MSG_KEY = "BACK_MAIN_MSG_KEY";
	}
}
