/*
 * Drives the main menu scene. Start resets the rickshaw choice, shows the banner, applies the
 * saved sound setting, and hides one lock icon per level up to the saved "lock" value. Button
 * methods switch between the main view, rickshaw selection and level selection, toggle sound, open
 * store pages and load level scenes. The "lock", "unlock" and "rick1" prefs are shared with
 * gameplan, which writes progress and reads the chosen rickshaw. A static flag limits the AdMob
 * interstitial to the first level load that checks it in each app run.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour
{
    private bool islevelselection;
    private bool isQuit;
    private bool ishelp;
    private bool isrickshawselection;

    public GameObject quitdialog,helpdialog, strtbtn,soundOn,soundOff;
    public GameObject levelselection,rickshaselection;
    public GameObject loading;
    public GameObject lock2, lock3, lock4, lock5, lock6, lock7,lock8,lock9, lock10;
    public GameObject settingdiag;


    public GameObject rickshaw1, rickshaw2,rickshawlock,playselec;

    public GameObject next, prev, mainview;

    /// <summary>
    /// Static, so it keeps its value when scenes reload. Once a nextlevel method clears it, no
    /// later menu visit in the same run shows that interstitial.
    /// </summary>
    static bool firstAd = true;
    // Use this for initialization
    void Start()
    {
        // Every menu load reselects the first rickshaw, so gameplan shows selectedRickShaw1 unless
        // nextrick is pressed again.
        PlayerPrefs.SetInt("rick1", 0);
        AdsManager.ShowBanner();
        Time.timeScale = 1;



        PlayerPrefs.GetString("isVolume");

        // "off" mutes and "on" sets full volume. An unset key matches neither, leaving the buttons
        // as placed in the scene and the listener volume unchanged.
        if (PlayerPrefs.GetString("isVolume") == "off")
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);

            AudioListener.volume = 0;

        }

        if (PlayerPrefs.GetString("isVolume") == "on")
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            AudioListener.volume = 1;
        }

       

        isQuit = false;
        ishelp = false;
        islevelselection = false;

        // A saved value N hides lock2 through lockN; for example, 5 hides lock2 to lock5. Values
        // below 2 or above 10 hide none.
        if (PlayerPrefs.GetInt("lock") == 2)
        {

            lock2.SetActive(false);


        }
        else if (PlayerPrefs.GetInt("lock") == 3)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("lock") == 4)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("lock") == 5)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("lock") == 6)
        {

            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("lock") == 7)
        {

            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("lock") == 8)
        {

            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("lock") == 9)
        {

            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
            lock9.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("lock") == 10)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
            lock9.SetActive(false);
            lock10.SetActive(false);

        }

    }
    /// <summary>
    /// Bound to the visible "on" button: pressing it stores "off", mutes, and swaps in the off
    /// button. soundOffButtonMethod does the reverse.
    /// </summary>
    public void soundOnButtonMethod()
    {
        PlayerPrefs.GetString("isVolume");
        PlayerPrefs.SetString("isVolume", "off");
        AudioListener.volume = 0f;
        soundOn.SetActive(false);
        soundOff.SetActive(true);

        

    }

    public void soundOffButtonMethod()
    {
        PlayerPrefs.GetString("isVolume");
        PlayerPrefs.SetString("isVolume", "on");
        AudioListener.volume = 1f;
        soundOn.SetActive(true);
        soundOff.SetActive(false);

        
    }





    void Update()
    {

        // Escape toggles the quit dialog and hides the start button while it is open, except
        // during rickshaw selection, where play1 has set isrickshawselection.
        if (Input.GetKeyDown(KeyCode.Escape)&&!isrickshawselection)
        {
            isQuit = !isQuit;
            if (isQuit == true)
            {
                quitdialog.SetActive(true);
                strtbtn.gameObject.SetActive(false);
            }
            else
            {
                quitdialog.SetActive(false);
                isQuit = false;
                strtbtn.gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt("unlock")== 1 )
        {
        }
    }

    /// <summary>
    /// Loads by build index rather than by scene name, unlike the play and nextlevel methods.
    /// </summary>
    public void playcheck()
    {
        Application.LoadLevel(6);
    }
    /// <summary>
    /// Shows the second rickshaw and stores 1 in "rick1". Until gameplan.levelcomp5 has set
    /// "unlock" to 1, the play button is hidden and the lock overlay is shown instead.
    /// </summary>
    public void nextrick()
    {
        next.SetActive(false);
        rickshaw1.SetActive(false);
        rickshaw2.SetActive(true);
        if (PlayerPrefs.GetInt("unlock") == 0)
        {
            playselec.SetActive(false);
            rickshawlock.SetActive(true);
        }
        prev.SetActive(true);
        PlayerPrefs.SetInt("rick1", 1);
    }

    /// <summary>
    /// Restores the first rickshaw, clears the lock overlay and stores 0 in "rick1".
    /// </summary>
    public void prevrick()
    {
        next.SetActive(true);
        rickshaw1.SetActive(true);
        rickshaw2.SetActive(false);
        rickshawlock.SetActive(false);
        playselec.SetActive(true);
        prev.SetActive(false);
        PlayerPrefs.SetInt("rick1", 0);
    }



    public void start()
    {
       
         
        islevelselection = true;
        levelselection.SetActive(false);
        rickshaselection.SetActive(false);
        strtbtn.SetActive(true);

    }
    public void lvlselect()
    {
       

        levelselection.SetActive(true);
        rickshaselection.SetActive(false);
    }

    public void play()
    {
       
        loading.SetActive(true);
        Application.LoadLevel("level1");
    }

    /// <summary>
    /// Opens rickshaw selection and sets the flag that makes Update ignore Escape; back clears the
    /// flag again.
    /// </summary>
    public void play1 ()
    {
        rickshaselection.SetActive(true);
        isrickshawselection = true;
        strtbtn.SetActive(false);
        mainview.SetActive(false);
       
    }
    public void play2 ()
    {
        levelselection.SetActive(true);
        rickshaselection.SetActive(false);
        strtbtn.SetActive(false);
        mainview.SetActive(false);

    }
    /// <summary>
    /// Returns to the main view from either selection panel.
    /// </summary>
    public void back ()
    {
        levelselection.SetActive(false);
        strtbtn.SetActive(true);
        mainview.SetActive(true);
        rickshaselection.SetActive(false);
        isrickshawselection = false;
    }

    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void rateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }



    public void exit()
    {
        quitdialog.SetActive(true);
        strtbtn.gameObject.SetActive(false);
    }

    public void settings ()
    {
        settingdiag.SetActive(true);
    }
        
    /// <summary>
    /// Setting isQuit to true here means the next Escape toggles it to false and closes the dialog.
    /// </summary>
    public void showquit()
    {
        isQuit = true;
        quitdialog.SetActive(true);
    }

    public void yes()
    {
        Application.Quit();
    }

    /// <summary>
    /// Closes the quit dialog and brings the start button back, in the same state Update's Escape
    /// toggle uses.
    /// </summary>
    public void no()
    {
        quitdialog.SetActive(false);
        isQuit = false;
        strtbtn.gameObject.SetActive(true);
    }

    public void showhelp()
    {
        ishelp = true;
        helpdialog.SetActive(true);
    }
    public void menu()
    {
        helpdialog.SetActive(false);
        Application.LoadLevel("mainmenu");
    }

    /// <summary>
    /// Resumes audio and time, since this can be reached after a paused state. The interstitial
    /// runs only while firstAd is still set.
    /// </summary>
    public void nextlevel()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        loading.SetActive(true);
        Application.LoadLevel("level1");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel1()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level2");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel2()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        Application.LoadLevel("level3");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel3()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level4");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    /// <summary>
    /// Unlike the other nextlevel methods, this one neither shows the interstitial nor clears
    /// firstAd.
    /// </summary>
    public void nextlevel4()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level5");
   
    }
    public void nextlevel5()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level6");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel6()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level7");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel7()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level8");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel8()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level9");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }
    public void nextlevel9()
    {
        AudioListener.pause = false;

        Time.timeScale = 1;
        Application.LoadLevel("level10");
        if (firstAd)
        {
            AdsManager.ShowAdmobInterstitial();
            firstAd = false;
        }
    }

}
