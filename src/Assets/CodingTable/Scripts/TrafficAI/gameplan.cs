/*
 * Runs one timed driving level. Start shows the rickshaw chosen in the "rick1" pref, sets the
 * countdown length from the scene index, and starts a once-per-second decrement. Update draws the
 * timer as minutes and seconds. When RPB.levelcomp1 signals completion, it schedules the scene's
 * levelcomp method after 5 s; when the timer reaches zero, it schedules levelfail after 3 s. Both
 * outcomes freeze Time.timeScale and show a panel, and completion writes the next level number to
 * the "lock" pref, which the main menu reads to unlock buttons. Trigger callbacks switch
 * pedestrian animations and destroy the target objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameplan : MonoBehaviour {
    public static int coins=0;
    public GameObject lvlcom1,target1,target2, target3 ,target4, target5;

    public GameObject pausepanel, lvlfail, buttons, idleman, idlefemale, idlefemale2, idlemale2;

    public GameObject endpoint;

    [SerializeField]
    public GameObject selectedRickShaw1, selectedRickShaw2;

    public Text timertext;

    public float starttime;
    public GameObject cam2;
    public GameObject cam3;

    public Text bonus;
    public GameObject rccmc;

    /// <summary>
    /// Shared static flag: set to 1 when completion is detected, and back to 0 by levelfail and by
    /// every levelcomp method.
    /// </summary>
    public static int speedlow;
    private AudioSource aud;
    void Start()
    {

        // The pause, fail and complete paths leave timeScale at 0, and the next buttons load a
        // scene without restoring it, so each level resets it here.
        Time.timeScale = 1f;

        // Any stored value other than "off", including an unset key, gives half volume.
        AudioListener.volume = PlayerPrefs.GetString("isVolume") == "off" ? 0 : 0.5f;

        AdsManager.HideBanner();

        // Only 0 and 1 are handled; any other stored value leaves both rickshaws as they are
        // placed in the scene.
        if (PlayerPrefs.GetInt("rick1") == 1)
        {
            selectedRickShaw1.SetActive(false);
            selectedRickShaw2.SetActive(true);
        }

        if (PlayerPrefs.GetInt("rick1") == 0)
        {
            selectedRickShaw1.SetActive(true);
            selectedRickShaw2.SetActive(false);
        }

     
     
        

        // Countdown in seconds by scene index: 0 to 1 get 80, 2 to 4 get 70, 5 to 6 get 100, and 7
        // to 10 get 120. Any other index keeps the Inspector value.
        if (Application.loadedLevel == 0 ||Application.loadedLevel ==1)
        {
             starttime = 80.0f;
               
        }
        else if (Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 4)
        {
            starttime = 70.0f;
        }


        if (Application.loadedLevel == 6 ||Application.loadedLevel == 5)
        {
            starttime = 100.0f;

        }

        if (Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10)
        {
            starttime = 120.0f;

        }




        // Invoke timing uses scaled time, so the countdown stops while timeScale is 0 on the pause
        // panel.
        InvokeRepeating("dec", 1, 1);
    }
    void dec()
    {
        // Starting from the whole-number values set in Start, the decrement lands exactly on 0,
        // which the starttime == 0 test in Update relies on.
        if (starttime > 0)
        {
            starttime--;
          
        }
    }
    void Update()
    {
        // The flag is consumed here by resetting it to 0, so this block runs once per completion.
        // CancelInvoke freezes the timer, so levelfail is not scheduled afterwards.
        if (RPB.levelcomp1 == 1)
        {
            buttons.SetActive(false);
            speedlow = 1;
            RPB.levelcomp1 = 0;
            CancelInvoke("dec");

            if (PlayerPrefs.GetInt("rick1") == 0)
            {
                cam2.SetActive(true);
            }
            if (PlayerPrefs.GetInt("rick1") == 1)
            {
                cam3.SetActive(true);
            }
            // Scene 1 uses levelcomp, which also shows an interstitial. Scenes 2 to 8 use their
            // matching levelcompN, and scenes 9 and 10 share levelcomp9. The 5 s delay lets the
            // finish play out before time stops.
            if (Application.loadedLevel == 1)
            {
                Invoke("levelcomp", 5);
            }
            if (Application.loadedLevel == 2)
            {
                Invoke("levelcomp2", 5);
            }
            if (Application.loadedLevel == 3)
            {
                Invoke("levelcomp3", 5);
            }
            if (Application.loadedLevel == 4)
            {
                Invoke("levelcomp4", 5);
            }
            if (Application.loadedLevel == 5)
            {
                Invoke("levelcomp5", 5);
            }
            if (Application.loadedLevel == 6)
            {
                Invoke("levelcomp6", 5);
            }
            if (Application.loadedLevel == 7)
            {
                Invoke("levelcomp7", 5);
            }
            if (Application.loadedLevel == 8)
            {
                Invoke("levelcomp8", 5);
            }
            if (Application.loadedLevel == 9 || Application.loadedLevel == 10)
            {
                Invoke("levelcomp9", 5);
            }
            rccmc.SetActive(false);
            if (Application.loadedLevel == 1)
            {
                idleman.GetComponent<Animation>().Play("maleIdle");
            }


            idlefemale.GetComponent<Animation>().Play("idle");


            print("whattttttttttttttttt");
            RPB.levelcomp1 = 0;
            // Drops the volume to a near-silent level for the end sequence, unless sound is
            // switched off.
            AudioListener.volume = PlayerPrefs.GetString("isVolume") == "off" ? 0 : 0.01f;

        }


        // For example, starttime 75 gives "1" and "15", shown as "1:15". Seconds are not
        // zero-padded, so 65 shows as "1:5".
        string minutesNum = ((int)starttime / 60).ToString();
        string secondsNum = (starttime % 60).ToString("f0");
        timertext.text = minutesNum + ":" + secondsNum;

        // GetKey is true on every frame the key is held, so showpausepanel runs on each of those
        // frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            showpausepanel();
        }
        // The panel check and the IsInvoking check together make sure levelfail is scheduled only
        // once, even though starttime stays at 0 for many frames.
        if (starttime == 0 && !lvlfail.activeSelf && !IsInvoking("levelfail"))
        {
           
            Invoke("levelfail",3);
        }


        // && binds tighter than ||, so this matches scenes 1 to 5, plus 8 and 9.
        if (Application.loadedLevel >= 1 && Application.loadedLevel < 6 || Application.loadedLevel == 9 || Application.loadedLevel == 8)
        {
         
            idlefemale2.GetComponent<Animation>().Play("walk");
        }

        // Scene 10 plays both walk clips; every other scene plays only the male walk here.
        if (Application.loadedLevel == 10)
        {
            idlemale2.GetComponent<Animation>().Play("maleWalk");
            idlefemale2.GetComponent<Animation>().Play("walk");
        }
        else
        {
            idlemale2.GetComponent<Animation>().Play("maleWalk");
        }
           

    }
    /// <summary>
    /// Freezes the game and swaps the control buttons for the pause panel; resume reverses all
    /// three steps.
    /// </summary>
    public void showpausepanel()
    {
        AdsManager.ShowStaticInterstitial();
        
        pausepanel.SetActive(true);
        buttons.SetActive(false);
            Time.timeScale = 0f;

    }
  
    /// <summary>
    /// Each next method loads scene N+1 and stores the same number in "lock". For example, next4
    /// loads scene 5 and stores 5, which mainmenu uses to hide lock icons up to lock5.
    /// </summary>
    public void next1()
    {
        PlayerPrefs.SetInt("lock", 2);
        Application.LoadLevel(2);
    }
    public void next2()
    {
        Application.LoadLevel(3);
        PlayerPrefs.SetInt("lock", 3);
    }
    public void next3()
    {
        Application.LoadLevel(4);
        PlayerPrefs.SetInt("lock", 4);
    }
    public void next4()
    {
        Application.LoadLevel(5);
        PlayerPrefs.SetInt("lock", 5);

    }
    public void next5()
    {
        Application.LoadLevel(6);
        PlayerPrefs.SetInt("lock", 6);
    }
    public void next6()
    {
        Application.LoadLevel(7);
        PlayerPrefs.SetInt("lock", 7);
    }
    public void next7()
    {
        Application.LoadLevel(8);
        PlayerPrefs.SetInt("lock", 8);
    }
    public void next8()
    {
        Application.LoadLevel(9);
        PlayerPrefs.SetInt("lock", 9);

    }
    /// <summary>
    /// Unlike the other next methods, this one writes no "lock" value.
    /// </summary>
    public void next9()
    {
        Application.LoadLevel(10);
      
    }



    public void resume()
    {
        buttons.SetActive(true);
        pausepanel.SetActive(false);
        Time.timeScale =1;
    }

    public void restart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void mainmenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }


    /// <summary>
    /// Reached 3 s after the timer hits zero. It freezes time, and only restart or mainmenu on the
    /// fail panel set timeScale back to 1.
    /// </summary>
    void levelfail()
    {
        AdsManager.ShowUnityInterstitial();
        buttons.SetActive(false);
        AudioListener.volume = PlayerPrefs.GetString("isVolume") == "off" ? 0 : 0.1f;
        lvlfail.SetActive(true);
        Time.timeScale =0;
       
        speedlow = 0;

    }
    /// <summary>
    /// Each levelcompN shows the completion panel, hides the endpoint, freezes time and stores N+1
    /// in "lock", so completing scene 3 stores 4.
    /// </summary>
    void levelcomp2()
    {
      

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 3);

       
    }
    void levelcomp3()
    {
        

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 4);

     
    }
    void levelcomp4()
    {
       

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
          PlayerPrefs.SetInt("lock", 5);

  
    }
    void levelcomp5()
    {
        

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 6);
        // Besides the lock value, this also sets "unlock" to 1, which mainmenu.nextrick checks to
        // allow play with the second rickshaw.
        PlayerPrefs.SetInt("unlock", 1);
        
       
    }
    void levelcomp6()
    {
      

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 7);
      
    }
    void levelcomp7()
    {
       

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 8);

       
    }
    void levelcomp8()
    {
       
        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 9);

     
    }
    void levelcomp9()
    {
      

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 10);

        
    }
    /// <summary>
    /// The completion handler for scene 1. Unlike the others it shows an interstitial, and it
    /// stores 2 as the unlock level.
    /// </summary>
    void levelcomp()
    {
        AdsManager.ShowUnityInterstitial();
        print(PlayerPrefs.GetInt("lock"));

        lvlcom1.SetActive(true);
        endpoint.SetActive(false);
        Time.timeScale = 0;
        speedlow = 0;
        PlayerPrefs.SetInt("lock", 2);
      
    }

    /// <summary>
    /// Tags "female" and "male" return to idle after a 2 s delay through Invoke; "female2" and
    /// "male2" switch back immediately.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "female")
        {
       

            Invoke("femaleidle", 2.0f);
           
        }

        if (other.gameObject.tag == "female2")
        {

            idlefemale2.GetComponent<Animation>().Play("idle");


        }


        if (other.gameObject.tag == "male2")
        {

            idlemale2.GetComponent<Animation>().Play("maleIdle");


        }

        if (other.gameObject.tag == "male")
        {

         
            Invoke("maleidle", 2.0f);




        }

    }

    void maleidle()
    {
        idleman.GetComponent<Animation>().Play("maleIdle");
    }

    void femaleidle()
    {
        idlefemale.GetComponent<Animation>().Play("idle");
    }

    /// <summary>
    /// Pedestrian tags play hit animations on entry. Tags Target1 to Target5 each destroy the
    /// matching assigned target object.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "female")
        {
            idlefemale.GetComponent<Animation>().Play("getHit");
        }

        if (other.gameObject.tag == "female2")
        {
            idlefemale.GetComponent<Animation>().Play("getHit");
        }
        if (other.gameObject.tag == "male")
        {
            idleman.GetComponent<Animation>().Play("maleGetHit");


            print("whattttttttttttttttt");
        }

        if (other.gameObject.tag == "Target1")
        {
            Destroy(target1);
        }
        if (other.gameObject.tag == "Target2")
        {
            Destroy(target2);
        }
        if (other.gameObject.tag == "Target3")
        {
            Destroy(target3);
        }
        if (other.gameObject.tag == "Target4")
        {
            Destroy(target4);
        }
        if (other.gameObject.tag == "Target5")
        {
            Destroy(target5);
        }

      

    }
}
