// Stand-in for EasyMobile's game services demo: keeps each leaderboard's best score while the program runs.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile.Demo {
	public class GameServicesDemo : MonoBehaviour {
		static Dictionary<string, long> best = new Dictionary<string, long>();
		public void ReportScore(long score, string leaderboardName){
			long b;
			if(!best.TryGetValue(leaderboardName, out b) || score > b) best[leaderboardName] = score;
		}
		public void ShowLeaderboardUI(){
			foreach(KeyValuePair<string, long> e in best) System.Console.WriteLine(e.Key + ": " + e.Value);
		}
	}
}
