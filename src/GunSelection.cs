/*
 * Lets the player pick one of three guns before a mission. The field count is the index of the gun
 * on show. Next and Previous change it, show only that gun, and show Play only if the badge count
 * under key "1" has reached the gun's requirement: 3 for gun 1 and 6 for gun 2. Update hides the
 * arrow at either end so count stays between 0 and 2. PlayBtn saves the choice in GameManager,
 * spends one energy and loads the mission scene.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour
{
    /// <summary>
    /// Starts at 0; Next and Previous rely on the arrows being hidden at 0 and 2 to keep it in
    /// range.
    /// </summary>
    int count;
    public GameObject[] Gun;
    public GameObject PrevBtn;
    public GameObject NextBtn;
    public GameObject Play;

    public GameObject[] EnergyBar;
    public GameObject WatchVideoDialog;

    public GameObject Dialog;
    public UnityEngine.UI.Text DialogText;
    // Use this for initialization
    void Start()
    {
        RefillBar();
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch touches only the buttons it names. Stepping from 1 back to 0 leaves Next as
        // it already was.
        if (count == 0)
        {
            PrevBtn.SetActive(false);
        }
        else if (count == 2)
        {
            NextBtn.SetActive(false);
        }
        else
        {
            PrevBtn.SetActive(true);
            NextBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Only requests ad sequence 4; neither energy nor the bar changes here.
    /// </summary>
    public void WatchVideo()
    {
        ConsoliAds.Instance.ShowSequence(4);
    }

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

    public GameObject Loading;

    public void PlayBtn()
    {
        GameManager.Instance.Gun = count;
        // Starting a mission costs one energy; if that leaves 0, GamePlayScript.Start opens its
        // watch-video dialog.
        GameManager.Instance.Energy -= 1;
        // The loading panel is turned on before the scene switch begins.
        Loading.SetActive(true);
        Application.LoadLevel(3);

    }
    public void BackBtn()
    {
        Application.LoadLevel(1);
    }
    public void Previous()
    {

        // Moves back one gun before redrawing.
        count--;

        for (int i = 0; i < 3; i++)
        {
            if (i == count)
            {
                Gun[i].SetActive(true);

            }
            else
            {
                Gun[i].SetActive(false);
            }

            // The lock check depends only on count, so each pass of the loop sets the same Play
            // and Dialog state.
            if (count == 1)
            {
                // A count above 2 unlocks gun 1; for example, a stored 2 hides Play and shows the
                // dialog, and 3 shows Play.
                if (PlayerPrefs.GetInt("1", 1) > 2)
                {
                    Play.SetActive(true);
                    Dialog.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("1", 1) < 3)
                {
                    Play.SetActive(false);
                    Dialog.SetActive(true);
                    DialogText.text = "Collect 3 Badges by successful completion of missions to unlock this gun!";
                }
            }
            else if (count == 2)
            {

                // Gun 2 needs more than 5 badges, that is, at least 6.
                if (PlayerPrefs.GetInt("1", 1) > 5)
                {
                    Play.SetActive(true);
                    Dialog.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("1", 1) < 6)
                {
                    Play.SetActive(false);
                    Dialog.SetActive(true);
                    DialogText.text = "Collect 3 Badges by successful completion of missions to unlock this gun!";
                }
            }
            else
            {
                Play.SetActive(true);
                Dialog.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Mirrors Previous, stepping one gun forward.
    /// </summary>
    public void Next()
    {
        count++;

        for (int i = 0; i < 3; i++)
        {
            if (i == count)
            {
                Gun[i].SetActive(true);

            }
            else
            {
                Gun[i].SetActive(false);
            }

            if (count == 1)
            {
                if (PlayerPrefs.GetInt("1", 1) > 2)
                {
                    Play.SetActive(true);
                    Dialog.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("1", 1) < 3)
                {
                    Play.SetActive(false);
                    Dialog.SetActive(true);
                    DialogText.text = "Collect 3 Badges by successful completion of missions to unlock this gun!";
                }
            }
            else if (count == 2)
            {

                if (PlayerPrefs.GetInt("1", 1) > 5)
                {
                    Play.SetActive(true);
                    Dialog.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("1", 1) < 6)
                {
                    Play.SetActive(false);
                    Dialog.SetActive(true);
                    // This message names 6 badges, the requirement checked just above.
                    DialogText.text = "Collect 6 Badges by successful completion of missions to unlock this gun!";
                }
            }
            else
            {
                Play.SetActive(true);
                Dialog.SetActive(false);
            }
        }

    }
}
