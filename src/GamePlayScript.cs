/*
 * Runs a mission scene. Start applies the chosen gun's stats, activates the level's object and
 * sets its countdown. If energy is zero, Start also opens the watch-video dialog, adds bonus time
 * and slows time to a crawl. A repeating timer counts down once per second while gameoverStatus is
 * false and calls GameOver when time runs out. Update polls the Reward flag that the ad callback
 * sets, to refill energy and resume. The buttons toggle gameoverStatus, audio pause and
 * Time.timeScale; timeScale and AudioListener.pause are static and outlive scene loads, which is
 * why they are reset before each load and in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GamePlayScript : MonoBehaviour
{

    public UnityEngine.UI.Text timerText;
    public UnityEngine.UI.Text Badge;

    public MeshRenderer M24;
    public Texture[] GunsTexture;

    /// <summary>
    /// Holds the seconds left; it becomes -1 when the game ends.
    /// </summary>
    int Timer;

    /// <summary>
    /// Makes RunEnemy run only once per scene load.
    /// </summary>
    bool FirstTime = false;

    public GameObject HelpScreen;
    public GameObject PauseScreen;
    public GameObject GameoverDialog;
    public GameObject WatchVideoDialog;

    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Player;

    public GameObject Guns;
    /// <summary>
    /// Needs at least three entries, because RefillBar indexes 0 to 2.
    /// </summary>
    public GameObject[] EnergyBar;

    public AudioSource BGsound;
    public AudioSource LevelFail;
    // Use this for initialization
    void Start()
    {
        // Undoes a pause carried over from a previous scene.
        AudioListener.pause = false;
        ConsoliAds.Instance.HideBanner();
        // The default of 1 matches the value LockInApps seeds.
        Badge.text = PlayerPrefs.GetInt("1", 1).ToString();

        // The first tick comes after 3 seconds and then one comes each second, all in scaled time,
        // so at a timeScale of 0.01 ticks come about a hundred times slower.
        InvokeRepeating("timer", 3, 1);
        RefillBar();

        // Each gun index sets its own FireRate, the fourth zoom field of view and the sway noise.
        // The default case keeps whatever texture the material already has.
        switch (GameManager.Instance.Gun)
        {
            case 0:
                M24.material.mainTexture = GunsTexture[0];
                Guns.GetComponent<Gun>().FireRate = 3F;
                Guns.GetComponent<Gun>().ZoomFOVLists[3] = 10F;
                Player.GetComponent<FPSController>().noiseX = 0.1f;
                break;
            case 1:
                M24.material.mainTexture = GunsTexture[1];
                Guns.GetComponent<Gun>().FireRate = 2F;
                Guns.GetComponent<Gun>().ZoomFOVLists[3] = 5F;
                Player.GetComponent<FPSController>().noiseX = 0.05f;
                break;
            case 2:
                M24.material.mainTexture = GunsTexture[2];
                Guns.GetComponent<Gun>().FireRate = 0.8F;
                Guns.GetComponent<Gun>().ZoomFOVLists[3] = 2F;
                Player.GetComponent<FPSController>().noiseX = 0f;
                break;
            default:
                Guns.GetComponent<Gun>().FireRate = 3F;
                Guns.GetComponent<Gun>().ZoomFOVLists[3] = 10F;
                Player.GetComponent<FPSController>().noiseX = 0.1f;
                break;
        }

        // The text shows the starting time and the first tick subtracts one. For example, Timer 60
        // shows "01:00" and then "00:59".
        switch (GameManager.Instance.currentLevel)
        {
            case 1:
                Level1.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 1, 00);
                Timer = 60;
                break;
            case 2:
                Level2.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 1, 00);
                Timer = 60;
                break;
            case 3:
                Level3.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 1, 00);
                Timer = 60;
                break;
            case 4:
                Level4.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 0, 20);
                Timer = 20;
                break;
            case 5:
                Level5.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 0, 20);
                Timer = 20;
                break;
            case 6:
                Level6.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 0, 15);
                Timer = 15;
                break;
            default:
                Level1.SetActive(true);
                timerText.text = string.Format("{0:00}:{1:00}", 1, 00);
                Timer = 60;
                break;
        }
        // For example, level 4 at zero energy gets 20 + 15 = 35 seconds; the text still reads
        // "00:20" until the first tick shows "00:34".
        if (GameManager.Instance.Energy == 0)
        {
            WatchVideoDialog.SetActive(true);
            // The bonus comes after the level switch above has set Timer.
            if (GameManager.Instance.currentLevel <= 3)
                Timer += 30;
            else
                Timer += 15;

            Time.timeScale = 0.01f;
        }

    }
    void Update()
    {
        // The flag is cleared after use so the reward applies once. Energy is set to 2, not added
        // to.
        if (GameManager.Instance.Reward)
        {
            GameManager.Instance.Energy = 2;
            RefillBar();
            WatchVideoDialog.SetActive(false);
            Time.timeScale = 1f;
            GameManager.Instance.Reward = false;
        }
    }

    /// <summary>
    /// Needs an active object tagged "AnimTag" that carries EnemyHit.
    /// </summary>
    public void FirstFire()
    {
        if (!FirstTime)
        {
            GameObject.FindWithTag("AnimTag").GetComponent<EnemyHit>().RunEnemy();
            FirstTime = true;
        }
    }
    public void GameQuit()
    {
        Application.Quit();
    }
    void timer()
    {
        if (!GameManager.Instance.gameoverStatus)
        {
            // Takes one second off; e.g. Timer 61 becomes 60, shown as "01:00".
            Timer -= 1;
            // Integer division and remainder split the seconds; for example, 75 gives 1 and 15,
            // shown as "01:15".
            int minutes = Timer / 60;
            int seconds = Timer % 60;


            // Game over fires on the tick after "00:00" is shown, when Timer reaches -1.
            if (Timer < 0)
            {
                GameOver();
                CancelInvoke("timer");
            }
            else
                timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        }
    }
    /*
              ==========Game Over Function===========
    */
    public void GameOver()
    {
        // Setting this stops any further countdown ticks before the fail effects start.
        GameManager.Instance.gameoverStatus = true;
        BGsound.Stop();
        LevelFail.Play();
        // Time freezes 5 scaled seconds later, so the fail sound and dialog can play first.
        StartCoroutine(LateGamePause());
        if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
        {
            Debug.Log("Sequence 3");
            ConsoliAds.Instance.ShowSequence(3);
        }
        GameoverDialog.SetActive(true);
    }
    public void showHelpScreen()
    {
        Debug.Log("show help screen :)");
        HelpScreen.SetActive(true);
    }
    /// <summary>
    /// Costs one energy and reloads the current scene; if that leaves 0, Start opens the
    /// watch-video dialog.
    /// </summary>
    public void replayBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        Time.timeScale = 1f;
        GameManager.Instance.Energy--;
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Loads build index 1, the same scene GunSelection.BackBtn returns to.
    /// </summary>
    public void NextBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        Time.timeScale = 1f;
        Application.LoadLevel(1);
    }
    public void mainMenuBtn()
    {
        GameManager.Instance.gameoverStatus = false;
        AudioListener.pause = false;
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Reverses Paused and also clears gameoverStatus, so the countdown resumes.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1f;
        GameManager.Instance.gameoverStatus = false;
        AudioListener.pause = false;
        PauseScreen.SetActive(false);
        HelpScreen.SetActive(false);
    }
    /// <summary>
    /// This stops the countdown and all audio but leaves Time.timeScale unchanged.
    /// </summary>
    public void Paused()
    {
        GameManager.Instance.gameoverStatus = true;
        AudioListener.pause = true;
        if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
        {
            Debug.Log("Sequence 2");
            ConsoliAds.Instance.ShowSequence(2);
        }
        PauseScreen.SetActive(true);
    }
    IEnumerator LateGamePause()
    {
        yield return new WaitForSeconds(5);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Shows the first Energy icons; for example, Energy 2 lights icons 0 and 1 and hides icon 2,
    /// and zero or less hides all three.
    /// </summary>
    public void RefillBar()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < GameManager.Instance.Energy)
            {
                EnergyBar[i].SetActive(true);

            }
            else
            {
                EnergyBar[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Energy rises at once, before any reward event; if that event fires later, Update sets Energy
    /// to 2.
    /// </summary>
    public void WatchVideo()
    {
        ConsoliAds.Instance.ShowSequence(4);
        GameManager.Instance.Energy += 1;
        RefillBar();
        WatchVideoDialog.SetActive(false);
        Time.timeScale = 1;
    }

}
