/*
 * Drives level selection. Start enables one button for each level below the persisted
 * trackcounter, hides those buttons' "Lock" child, and shows ad sequence 1 unless ads were
 * removed. ChangeText stores the picked level in GameManager.currentLevel, which GamePlayScript,
 * EnemyHit and LevelComplete read later. It also shows Next and the mission text. On Android,
 * Escape returns to scene 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectionScript : MonoBehaviour
{
    public UnityEngine.UI.Text ScrollText;
    public GameObject Next;
    public List<UnityEngine.UI.Button> selectionButtons = new List<UnityEngine.UI.Button>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < selectionButtons.Count; i++)
        {
            // For example, a trackcounter of 3 enables buttons 0 to 2. If the key is missing, the
            // default of 0 locks every button.
            if (i < PlayerPrefs.GetInt("trackcounter", 0))
            {
                selectionButtons[i].enabled = true;
                // Each unlocked button must have a child named "Lock"; locked buttons keep theirs
                // visible.
                selectionButtons[i].gameObject.transform.FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                // Disabling the Button component blocks clicks but leaves the button on screen.
                selectionButtons[i].enabled = false;
            }

        }

        if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowSequence(1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.LoadLevel(0);
            }
        }
    }



    public void TrackBtnUp()
    {
        Application.LoadLevel(2);
    }

    public void BackButton()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// An out-of-range i still becomes currentLevel and gets the default text; GamePlayScript then
    /// loads level 1's layout and timer.
    /// </summary>
    public void ChangeText(int i)
    {
        GameManager.Instance.currentLevel = i;
        Next.SetActive(true);

        switch (i)
        {
            case 1:
                ScrollText.text = "Find and Kill the Target!";
                break;
            case 2:
                ScrollText.text = "Now you’re in level 2 Kill the man with briefcase containing explosives!";
                break;
            case 3:
                ScrollText.text = "Great!Now you’re promoted to grade 3.Kill the criminal who has taken a girl as hostage!";
                break;
            case 4:
                ScrollText.text = "Now you’re in level 4, you have to kill the crime lord in his car!";
                break;
            case 5:
                ScrollText.text = "You promoted to level 5! Your next assignment is to identify and kill the prisoner.";
                break;
            case 6:
                ScrollText.text = "You are promoted to grade 6.You have order to kill the minister who has betrayed your state.Kill him before he leaves.";
                break;
            default:
                ScrollText.text = "Find and Kill the Target!";
                break;

        }
    }

   
}
