/*
 * Runs the main menu and level selection screens. `Start` resets the time scale, reads the
 * unlocked level count and clears `CurrentLevel`. In scene 0 it also requests an interstitial ad
 * and polls for a cached ad every 0.4 seconds. In other scenes it only logs the screen name. The
 * button handlers play the attached AudioSource, tween the panels, open store pages or load
 * scenes.
 */
using UnityEngine;


public class MainMenuController : MonoBehaviour {
	
public GameObject loading;	

public GameObject[] MMPanel;
public GameObject[] LSPanel;
public int maxLevelsUnlocked;

public GameObject[] levelsButt;
public GameObject SoundObj;
void  Start() {
		
	Time.timeScale=1;
      // PlayerPrefs.GetInt returns 0 when the key has never been saved.
      maxLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");

	PlayerPrefs.SetInt ("CurrentLevel", 0);

	if(Application.loadedLevel==0)
	{
			
	SelteMex.MelrovikAds.logScreen("Main Menu");		
			
		if(LoadingTimer.iterator != 0){
			
		}
		
		
		AlternateAdCall.CallInterstitialAd("MainMenu");
		
		InvokeRepeating("callChartAds", 0.1f, 0.4f);		
			
		}

   else{
   
		SelteMex.MelrovikAds.logScreen("Level Selection");		
   
   }		 
		
	}

void callChartAds () {
	
        // Once an ad is shown, polling stops. Otherwise it caches one and checks again on the next
        // 0.4-second tick.
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) 
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			CancelInvoke ("callChartAds");
            
        }else 
		{
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        }
			
		}


	public void LSAnimation()
	{
	
	
	foreach(GameObject g in LSPanel)
		{
		       g.GetComponent<EasyTween>().OpenCloseObjectAnimation();	
			
		}


	
	}
	
	public void MMAnimation()
	{
		
		
	foreach(GameObject g in MMPanel)
		{
		
	g.GetComponent<ActivateOnEnable>().StartCoroutine("PlayTween");
		
		}
		
		
	}
	
	public void BackToMain()
	{
		
		Application.LoadLevel(0);
		
		}




  
	
	void Update () 
	{
		
		
        
    }
	
	

    public void PlayButton()
    {


        AlternateAdCall.CallInterstitialAd("LevelSelection");
        GetComponent<AudioSource>().Play();
	 	Application.LoadLevel(11);
      }

    public void BackToMM()
    {

        GetComponent<AudioSource>().Play();
        LSAnimation();
      }


	public void LoadLevel()
	{

  	loading.SetActive(true);
	   
     // The level picked through `Swipe1.levelno` is used directly as the scene build index. The
     // default of 1 on the next line never applies, because the key was just written.
     PlayerPrefs.SetInt("CurrentLevel", (Swipe1.levelno));
        Application.LoadLevel(PlayerPrefs.GetInt("CurrentLevel", 1));
		
     }


	
	public void More()
	{
			GetComponent<AudioSource> ().Play ();
			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			
		
		}
	
	public void Rate()
	{
			GetComponent<AudioSource> ().Play ();
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.borderpolice.dogchase.sim3D");
			}
	
	void callAds () 
	{
	
	
	AlternateAdCall.CallInterstitialAd("MainMenu");
	
	
	}

	
	}
