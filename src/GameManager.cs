/*
 * Holds session state that is shared across scenes in one lazily created object. The current
 * level, chosen gun, energy, and the gameoverStatus flag that gates the countdown are written by
 * the menus and read by the gameplay scripts. It is a plain class rather than a component, so
 * scene loads do not reset it. The Reward flag is set by the rewarded-video event subscribed in
 * the constructor and is cleared by GamePlayScript.Update once applied.
 */
using UnityEngine;

public class GameManager
{
    public string collisionObj = "random";
    public bool race = false;
    public int ratecount = 0;
    public bool ShowWarning;
    public bool SoundOnIdle;
    public string pathToSaveFiles;
    /// <summary>
    /// Energy is spent one per play or replay and restored by videos; RefillBar displays at most
    /// three.
    /// </summary>
    public int Energy = 3;
    /// <summary>
    /// GunSelection stores 0 to 2 here; GamePlayScript gives any other value gun 0's stats.
    /// </summary>
    public int Gun = 1;
    public int currentLevel = 1;
    public int selectedTrack = 1;
    public int selectedMode = 2;
    public int selectedCar = 1;
    public bool Reward = false;
    public bool isbreakenable = true;
    public int currentCamera = 0;
    public Camera camera;
    public float steerAngle;
    public bool helpEnable = true;
    public int timerTime;
    public int mainMenuAdsCounter;
    public int finalSceneAdsCounter;
    public int numBoxes;
    public int SelSceneAdsCounter;
    public int count;
    public int MainSceneAdsCounter;
    public bool isNextLevelLoaded;
    public bool IsFirstTime = false;
    public bool IsFirstTimeADMob = false;
    public bool isReqProduct = false;
    public int chartboostCounter = 0;
    public bool isChartBoostEnable = true;
    public int score = 0;
    private static GameManager instance = null;
    private GameObject gameSound;
    public bool donate = false;
    public int addCounter;
    public bool restoreButtonClicked;
    /// <summary>
    /// The countdown runs only while this is false. The kill, game over and pause set it; continue,
    /// replay, next and main menu clear it.
    /// </summary>
    public bool gameoverStatus = false;
    public bool startTimer = false;
    public bool DialogEnable = false;
    /// <summary>
    /// Private constructor forces every access through Instance; the one instance takes the rewarded
    /// video's reward.
    /// </summary>
    private GameManager() { ConsoliAds.onRewardedVideoCompleted += () => Reward = true; }

    /// <summary>
    /// The first read constructs the object, which also subscribes it to the reward event; every
    /// later read returns that same object.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }

    }

    /// <summary>
    /// Every ad call in these scripts checks this same persisted flag.
    /// </summary>
    public void remove_ads()
    {
        PlayerPrefsX.SetBool("sms_unlock_remove_ads", true);
    }

    /// <summary>
    /// With pingPong looping, the object scales to the given values over pTime, returns, and
    /// repeats indefinitely.
    /// </summary>
    public void ZoomInOutModifier(GameObject pGameObject, float pTime, float pScaleValueX, float pScaleValueY, float pScaleValueZ)
    {
        iTween.ScaleTo(pGameObject, iTween.Hash("x", pScaleValueX, "y", pScaleValueY, "z", pScaleValueZ, "time", pTime, "loopType", iTween.LoopType.pingPong));
    }

}
