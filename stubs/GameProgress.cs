// Stand-in for the maker's configuration, cross-promotion and share services: nothing is reached,
// each call logs what it asks for.
using UnityEngine;

namespace GameProgress
{
	public class gameConfigs : MonoBehaviour
	{
		public const string MENU_page = "Menu";
		public static gameConfigs mee;			//The live instance

		void Awake()
		{
			mee = this;
		}

		public void runActions(string page)
		{
			Debug.Log("gameConfigs actions for page " + page);
		}
	}

	public static class GameConfigs2015
	{
		public static void moreGames()
		{
			Debug.Log("more games");
		}

		public static void shareNew()
		{
			Debug.Log("share");
		}
	}
}
