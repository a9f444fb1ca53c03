/*
 * On first launch, when "isFirstTime" is missing or false, writes the starting prefs: ads on, not
 * rated, one badge, and trackcounter 1 so only level 1 opens.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;

public class LockInApps : MonoBehaviour {	
	// Use this for initialization
	void Start ()
	{
        if (!PlayerPrefsX.GetBool("isFirstTime", false))
        {
            PlayerPrefsX.SetBool("isFirstTime", true);
            PlayerPrefsX.SetBool("sms_unlock_remove_ads", false);
            PlayerPrefsX.SetBool("Rate_us", false);
            PlayerPrefs.SetInt("rating_dialog", 0);
            PlayerPrefs.SetInt("1", 1);
            PlayerPrefs.SetInt("trackcounter", 1);
        }


    }

}
