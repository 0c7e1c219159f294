/*
 * Turns GameManager's static events into the text and bar fills on screen. Awake subscribes four
 * handlers and OnDestroy removes them, so a destroyed scene's UI is no longer reached through the
 * static events. Every reference is a public field that the code building the scene must set
 * before any event fires. Card and score text come from the card event, and the timer bar is
 * either reset or lowered by the timer event. Answer counts and bars come from the decision event,
 * and the population line from the earth event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	public Text TCard;
	public Text TScore;
	public Text TEarth;
	public Text TError;
	public Text TTrue;
	public Image Timer;
	public Image ErrorBar;
	public Image TrueBar;
	public Image ComboBar;

	void Awake(){
		GameManager.Cardfills += CardFill;
		GameManager.TimerAskFill += TimerFill;
		GameManager.PlayerDecisions += Decision;
		GameManager.CountEarthEvent += CountEarth;
	}
	void OnDestroy(){
		GameManager.Cardfills -= CardFill;
		GameManager.TimerAskFill -= TimerFill;
		GameManager.PlayerDecisions -= Decision;
		GameManager.CountEarthEvent -= CountEarth;
	}
	/// <summary>
	/// Only the first min(Level, MaxLevel) values of each array are shown, so Level 2 gives "Good 4
	/// 1". The first event appears from Level MaxLevel+1 and the second from MaxLevel+3, each with
	/// a '+' or '-' sign from its colour flag.
	/// </summary>
	void CardFill(int[] Goodness, int[] Sin, int Age, int FamCount, int MainEvent, int Level, int Score, bool MainEventLifeColor, int combo, int MaxLevel, bool MainEventLifeColor2, int MainEvent2){
		int level = Mathf.Min(Level, MaxLevel);
		string good = "Good";
		string sin = "Sin";
		for(int i = 0; i < level; i++){
			good += " " + Goodness[i];
			sin += " " + Sin[i];
		}
		string card = "Age " + Age + " Family " + FamCount + "\n" + good + "\n" + sin;
		if(Level >= MaxLevel+1){
			card += "\nEvents" + (MainEventLifeColor ? " +" : " -") + MainEvent;
		}
		if(Level >= MaxLevel+3){
			card += (MainEventLifeColor2 ? " +" : " -") + MainEvent2;
		}
		TCard.text = card;
		TScore.text = "Level " + Level + " Score " + Score + " Combo " + combo;
	}
	/// <summary>
	/// When r is true the bar is set to f; otherwise f is subtracted. Image clamps the result to
	/// 0..1.
	/// </summary>
	void TimerFill(float f, bool r){
		if(r){
			Timer.fillAmount = f;
		}else{
			Timer.fillAmount -= f;
		}
	}
	void Decision(float Error, float True, float combo, int CurEr, int CurTr, int MxEr, int MxTr){
		ErrorBar.fillAmount = Error;
		TrueBar.fillAmount = True;
		ComboBar.fillAmount = combo;
		TError.text = "Errors " + CurEr + "/" + MxEr;
		TTrue.text = "Rights " + CurTr + "/" + MxTr;
	}
	/// <summary>
	/// Only the people, limbo, limit, angel and demon counts are shown.
	/// </summary>
	void CountEarth(int e, float b, float d, int l, int lc, int ll, bool go, int a, int de){
		TEarth.text = "People " + e + " Limbo " + l + "/" + ll + " Angels " + a + " Demons " + de;
	}
}
