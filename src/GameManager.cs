/*
 * Runs a timed guessing game: each card holds random positive and negative numbers, and the player
 * chooses whether their total is at least zero. LimbChange scores each answer, while the LifeTime
 * coroutine counts a timeout as an error once LifeCounterPeriod seconds pass. Both paths then draw
 * a new card and reset the timer. When errors reach MaxError the game ends: the high score is
 * saved and reported, and an ad may play. The static delegates are invoked without null checks, so
 * each needs a subscriber before Start runs or the call throws.
 */
using UnityEngine;
using EasyMobile;
using System.Collections;
using EasyMobile.Demo;

public class GameManager : MonoBehaviour {
    public static GameManager instance = null;

    public AdManager ads;
	public delegate void CountEarth(int e, float b, float d, int l, int lc, int ll, bool go, int a, int de);
    public static CountEarth CountEarthEvent;

	public delegate void TimerFill(float f, bool r);
	public static TimerFill TimerAskFill;

	public delegate void Cardfill(int[] Goodness, int[] Sin, int Age, int FamCount, int MainEvent, int Level, int Score, bool MainEventLifeColor, int combo, int MaxLevel, bool MainEventLifeColor2, int MainEvent2);
	public static Cardfill Cardfills;

	public delegate void PlayerDecision(float Error, float True, float combo, int CurEr, int CurTr, int MxEr, int MxTr );
	public static PlayerDecision PlayerDecisions;


    public GameServicesDemo GSD;
   

    
    public int Level = 1;
    public int MaxLevel = 5;
	public int Combo = 1;
	public int MaxCombo = 20;
    public int BasePoint = 10;
    public int EarthPeople = 2;
    public float BirthRate = 2f;
    public float DeathRate = .5f;
	public int LifeCounterPeriod = 10;
    public int Score = 0;
	public int Angel = 0;
	public int Demon = 0;

    public bool Game = true;
	public bool Pause = true;


	public int LifeCounter = 0;
	public GameObject Tutorial;
	public GameObject StartGame;
	public GameObject EndGame;
	public GameObject[] SupportDev;
	public GameObject ErrorIcon;
	public GameObject TrueIcon;

    public int LimbLimitation = 500;
    public int Limb = 0;
    public int LevelLimb = 0;

	public int MaxError = 10;
	public int TrueAnswer = 0;
	public int CurrentError = 0;
	public int MaxTrue = 10;
	public int CurrentTrue = 0;
	public UnityEngine.UI.Text TLevel;

    /// <summary>
    /// CardFill writes the first min(Level, MaxLevel) entries of Goodness and Sin, so both arrays
    /// need at least MaxLevel slots.
    /// </summary>
    [System.Serializable] public class Cards{

			public int[] Goodness;
			public int[] Sin;

			public int Age;
			public int FamalyCount;

			public int MainEventLife;
			public bool MainEventLifeColor;

			public int MainEventLife2;
			public bool MainEventLifeColor2;

	}
	public Cards Card;

	
	void Awake(){

			//Get the main scipt
		GSD = (GameServicesDemo)FindObjectOfType(typeof(GameServicesDemo));

		Pause = true;

	}
	public void ShowLeader(){
		if(GSD!= null)
		GSD.ShowLeaderboardUI();
	}
	public void StartGameAwake(){
		// A stored 0 means first launch, so the tutorial shows and the game stays paused. The flag
		// is then set, so later launches unpause at once.
		if(PlayerPrefs.GetInt("Newgame",0) == 0){
			this.TutroialChange(true);
			PlayerPrefs.SetInt("Newgame",1);
		}
		else{
			this.TutroialChange(false);
			Pause = false;
		}
	}
	public void TutroialChange(bool t){
		Pause = t;
		Tutorial.SetActive(t);
	}
	void Start () {
		this.CardFill();
		PlayerDecisions(0f,0f,0f, CurrentError, CurrentTrue, MaxError, MaxTrue);
		StartCoroutine(LifeTime());

	}
	public void RestartGame(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
	}
	/// <summary>
	/// Builds TrueAnswer as the sum of Goodness minus the sum of Sin. For example, at level 2 with
	/// Goodness 3,5 and Sin 4,1 the total is 3, so choosing true is correct.
	/// </summary>
	public void CardFill(){
				int level = Level;
				if(level >= MaxLevel){
						level = MaxLevel;
				}

				TrueAnswer = 0;
				for(int i = 0; i < level ; i++){
						Card.Goodness[i] = Random.Range(0,10);
						TrueAnswer+=Card.Goodness[i];
				}
				for(int i = 0; i < level ; i++){
						Card.Sin[i] = Random.Range(0,9);
						TrueAnswer-=Card.Sin[i];
				}
				// Past MaxLevel the card count stays capped, but extra signed events enter the
				// total: the first from level MaxLevel+1 and the second from MaxLevel+3.
				if(Level >= MaxLevel+1){
						Card.MainEventLife = Random.Range(0,10);
							if(Random.Range(0,2) == 0){
								Card.MainEventLifeColor = true;
								TrueAnswer+=Card.MainEventLife;
							}else{
								Card.MainEventLifeColor = false;
								TrueAnswer-=Card.MainEventLife;
							}
				}
				if(Level >= MaxLevel+3){
					Card.MainEventLife2 = Random.Range(0,10);
						if(Random.Range(0,2) == 0){
							Card.MainEventLifeColor2 = true;
							TrueAnswer+=Card.MainEventLife2;
						}else{
							Card.MainEventLifeColor2 = false;
							TrueAnswer-=Card.MainEventLife2;
						}
				}
				
				// A zero total redraws the whole card.
				if(TrueAnswer == 0){
						CardFill();
				}
				Card.Age = Random.Range(10,99);
				Card.FamalyCount = Random.Range(0,10);

				Cardfills(Card.Goodness, Card.Sin, Card.Age, Card.FamalyCount, Card.MainEventLife, Level, Score, Card.MainEventLifeColor, Combo, MaxLevel, Card.MainEventLifeColor2, Card.MainEventLife2);
	}


	/// <summary>
	/// Each unpaused second advances the timer fill by 1/LifeCounterPeriod, which is 0.1 at the
	/// default of 10.
	/// </summary>
	IEnumerator LifeTime(){
		while (Game) {
			yield return new WaitForSeconds(1f);
			if(!Pause){
				TimerAskFill(1f/LifeCounterPeriod, false);
			// This check only runs on a later tick, so an error from LimbChange ends the game up
			// to a second afterward. Setting Game false stops the loop after this pass.
			if(this.CurrentError >= this.MaxError){
				Game = false;
				EndGame.SetActive(true);

				int pre = PlayerPrefs.GetInt("Score",0);
				//check for the highscore
				if(pre < Score){
					PlayerPrefs.SetInt("Score", Score);
				}
				//post highscore
				if(GSD!= null)
				GSD.ReportScore(Score, "Score");

				SupportDev[Random.Range(0, SupportDev.Length)].SetActive(true);
				//if not bought show ads
				if(PlayerPrefs.GetInt("NoAds",0) == 0)
				ads.ShowAd("video");
			}
				LifeCounter++;
				//Fail check
				if(LifeCounter == LifeCounterPeriod){
					ErrorIcon.SetActive(false);
					CurrentError+=1;
					this.Combo = 0;
					this.CardFill();
					// Level is added to both sides of the combo ratio. With Combo 0, Level 1 and
					// MaxCombo 20 it sends 1/21.
					PlayerDecisions((float)this.CurrentError/ this.MaxError , (float)this.CurrentTrue/this.MaxTrue, (float)(this.Combo+this.Level) / (this.MaxCombo+this.Level), CurrentError, CurrentTrue, MaxError, MaxTrue);
					this.WorldChange();
					LifeCounter = 0;
					ErrorIcon.SetActive(true);
				}
			}
			}
	}
	public void ResetTimer(){
		LifeCounter = 0;
		TimerAskFill(1,true);
	}
	public void WorldChange(){

		if(this.CurrentError >= this.MaxError)
		return;


		// Starting from 2 people with birth rate 2 and death rate 0.5, Limb gains 1 and
		// EarthPeople grows by 3 to 5.
		Limb += Mathf.RoundToInt(EarthPeople * DeathRate);
		EarthPeople += Mathf.RoundToInt(EarthPeople * BirthRate - EarthPeople * DeathRate);
		this.ResetTimer();
	}
	/// <summary>
	/// A true choice claims the total is at least zero, and a false choice claims it is negative.
	/// Input is ignored while paused or after the game is lost.
	/// </summary>
	public void LimbChange(bool choice){
		//Cleck for the passing the maximum failure chance
		if(this.CurrentError >= this.MaxError || Pause)
		return;

		if(choice){
			Angel+=1;
			if(TrueAnswer >= 0){
				this.Combo+=1;
				TrueIcon.SetActive(false);
				this.CurrentTrue+=1;
				TrueIcon.SetActive(true);
				// Combo is raised before this, so the current answer counts. Answering at
				// LifeCounter 3 of 10 with BasePoint 10, Level 1 and Combo 2 gives 0.7*10*3 = 21.
				float ScoreAdd = (float)(LifeCounterPeriod - LifeCounter)/LifeCounterPeriod * BasePoint * (this.Level + this.Combo);
				Score+=(int)ScoreAdd; 
			}else{
				ErrorIcon.SetActive(false);
				this.CurrentError+=1;
				this.Combo = 0;
			ErrorIcon.SetActive(true);
			}
		}
		
                
				if(!choice){
					Demon+=1;
					if(TrueAnswer < 0){
						this.Combo+=1;
						TrueIcon.SetActive(false);
						this.CurrentTrue+=1;
						TrueIcon.SetActive(true);
				float ScoreAdd = (float)(LifeCounterPeriod - LifeCounter)/LifeCounterPeriod * BasePoint * (this.Level + this.Combo);
						Score+=(int)ScoreAdd;
					}else{
					ErrorIcon.SetActive(false);
						this.CurrentError+=1;
						this.Combo = 0;
					ErrorIcon.SetActive(true);
					}
				}
			// The combo cap grows with the level.
			if(this.Combo >= this.MaxCombo+this.Level){
				this.Combo = this.MaxCombo+this.Level;
			}

			// Reaching MaxTrue correct answers raises the level, and CurrentTrue restarts from
			// zero.
			if(this.CurrentTrue >= this.MaxTrue){
			this.Level+=1;

			this.TLevel.text = "NEW LEVEL"+(this.Level-1);
			this.TLevel.gameObject.transform.parent.gameObject.SetActive(false);
			
			// Levels 1 and 2 need 10 answers. The checks below override this for levels 3 to 9,
			// and from level 10 the target is Level*10.
			if(this.Level >= 1){
				this.MaxTrue = 10;
			}
			if(this.Level == 3){
				this.MaxTrue = 20;
			}
			if(this.Level == 4){
				this.MaxTrue = 30;
			}
			if(this.Level == 5){
				this.MaxTrue = 35;
			}
			if(this.Level == 6){
				this.MaxTrue = 40;
			}
			if(this.Level == 7){
				this.MaxTrue = 50;
			}
			if(this.Level == 8){
				this.MaxTrue = 60;
			}
			if(this.Level == 9){
				this.MaxTrue = 70;
			}
			if(this.Level >= 10){
				this.MaxTrue = Level * 10;
			}

			this.TLevel.gameObject.transform.parent.gameObject.SetActive(true);
			 this.CurrentTrue = 0;
			}
                
            PlayerDecisions((float)this.CurrentError/ this.MaxError , (float)this.CurrentTrue/this.MaxTrue, (float)(this.Combo+this.Level) / (this.MaxCombo+this.Level), CurrentError, CurrentTrue, MaxError, MaxTrue);

		// Every answer, right or wrong, draws a new card and restarts the countdown.
		// CountEarthEvent therefore reports LifeCounter as 0.
		this.CardFill();
		this.ResetTimer();
		CountEarthEvent(EarthPeople, BirthRate, DeathRate, Limb, LifeCounter, LimbLimitation, choice, Angel, Demon);

	}


	/// <summary>
	/// Sets the flag that stops the video ad at game over.
	/// </summary>
	public void NoAds(){
		PlayerPrefs.SetInt("NoAds", 1);
	}

}
