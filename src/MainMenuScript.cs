/*
 * Runs the main menu. Start resets time, hides the dialogs and may open the rate-us dialog. It
 * also subscribes to store purchases and shows ads unless they were removed. The flag
 * isMainMenuEnable gates the buttons: opening a dialog clears it, so menu buttons do nothing until
 * that dialog's close handler sets it again. OnDestroy removes the purchase handler added in
 * Start, so each menu load keeps one subscription.
 */
using UnityEngine;
using System;

public class MainMenuScript : MonoBehaviour
{
    public GameObject helpScreen;
    public GameObject ExitDialog;
    public GameObject RateUs;
    /// <summary>
    /// The buttons that check this flag do nothing while it is false.
    /// </summary>
    private bool isMainMenuEnable;
    void Start()
    {
        Time.timeScale = 1f;
        isMainMenuEnable = true;
        ExitDialog.SetActive(false);
        RateUs.SetActive(false);
        helpScreen.SetActive(false);
        // IsFirstTime is false on the first menu visit of the session, so no prompt appears then.
        // Later visits prompt if the user has not rated, or else when ratecount is a multiple of
        // 7. For example, ratecount 7 prompts, and the count rises after this check.
        if (GameManager.Instance.IsFirstTime)
        {
            if (PlayerPrefsX.GetBool("Rate_us") == false)
            {
                RateUs.SetActive(true);
                isMainMenuEnable = false;
            }
            else if (GameManager.Instance.ratecount % 7 == 0)
            {
                RateUs.SetActive(true);
                isMainMenuEnable = false;
            }

        }
        GameManager.Instance.ratecount++;


        GameManager.Instance.IsFirstTime = true;
        // Each menu load subscribes again here, and OnDestroy removes it.
        Soomla.Store.StoreEvents.OnMarketPurchase += remove_ads;

        ConsoliAds.Instance.HideBanner();
        if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowSequence(0);
            ConsoliAds.Instance.ShowBanner();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey stays true on every frame the key is held; this check runs only on Android.
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitDialog.SetActive(true);
                isMainMenuEnable = false;
            }
        }
    }

   
    public void RaceBtnUp()
    {
        if (isMainMenuEnable)
        {
            // Clearing the flag before loading ignores repeated taps.
            isMainMenuEnable = false;
            Application.LoadLevel(1);
        }
    }

    public void HelpBtnUp()
    {
        if (isMainMenuEnable)
        {
            isMainMenuEnable = false;
            helpScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the link but leaves the flag set.
    /// </summary>
    public void MoreFun()
    {
        if (isMainMenuEnable)
            Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }


    public void HideHelpScreen()
    {
        isMainMenuEnable = true;
        helpScreen.SetActive(false);
    }

    public void YesButtonUp()
    {
        Application.Quit();
    }
    public void NoButtonUp()
    {
        ExitDialog.SetActive(false);
        isMainMenuEnable = true;
    }

    public void HideUpdateScreen()
    {
        animateDialog(GameObject.Find("NewUpdate"), new Vector3(-8, 0, 0));
        isMainMenuEnable = true;
    }


    /// <summary>
    /// Closes the rate-us dialog and opens a mail draft with an escaped subject and an empty body.
    /// </summary>
    public void SendEmail()
    {
        isMainMenuEnable = true;
        RateUs.SetActive(false);
        string email = ConsoliAds.Instance.supportEmail;
        string subject = MyEscapeURL("Feeback:" + ConsoliAds.Instance.productName + "|V" + ConsoliAds.Instance.bundleVersion + "|" + ConsoliAds.Instance.platform);
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
        ConsoliAds.Instance.LogEvent("ButtonClick", "MainMenuScreen", "LaterButtonpress", 0);
    }


    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    /// <summary>
    /// The rate-us dialog clears the flag when Start opens it, so this gated version does nothing
    /// while that dialog is up; RateUsBtnDG works from inside it.
    /// </summary>
    public void RateUsBtn()
    {
        if (isMainMenuEnable)
        {
            PlayerPrefsX.SetBool("Rate_us", true);
            isMainMenuEnable = true;
            RateUs.SetActive(false);
            // Saved as text in the device's local date format.
            PlayerPrefs.SetString("RatingDate", DateTime.Now.ToString());
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }
    }
    public void RateUsBtnDG()
    {
        isMainMenuEnable = true;
        PlayerPrefsX.SetBool("Rate_us", true);
        RateUs.SetActive(false);
        PlayerPrefs.SetString("RatingDate", DateTime.Now.ToString());
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }


    /// <summary>
    /// Buys the first listed good; a completed purchase reaches remove_ads through the subscribed
    /// event.
    /// </summary>
    public void RemoveAdsUp()
    {
        if (isMainMenuEnable)
        {
            Debug.Log("button click: " + Soomla.SoomlaTest.goods[0].ItemId);
            Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[0].ItemId);
        }
    }
    /// <summary>
    /// Acts only while the flag is still false, so repeated purchase events change nothing.
    /// </summary>
    public void remove_ads()
    {
        if (PlayerPrefsX.GetBool("sms_unlock_remove_ads") == false)
        {
            PlayerPrefsX.SetBool("sms_unlock_remove_ads", true);
            ConsoliAds.Instance.HideBanner();

        }
    }

    private void animateDialog(GameObject gameObj, Vector3 points)
    {
        iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
    }

    public void RestoreBtnUp()
    {
        Soomla.Store.SoomlaStore.RestoreTransactions();
    }

    /// <summary>
    /// Slides the dialog off-screen to the left rather than deactivating it.
    /// </summary>
    public void RateUsNo()
    {
        iTween.MoveTo(RateUs, iTween.Hash("x", -900, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
        isMainMenuEnable = true;
    }



    void OnDestroy()
    {
        Soomla.Store.StoreEvents.OnMarketPurchase -= remove_ads;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Game is exit from MainMenu  scene****************************");
    }
}
