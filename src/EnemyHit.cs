/*
 * Handles the mission target being shot. On the first shot, RunEnemy speeds the target up on some
 * levels. ApplyDamage is a coroutine, and one call of it kills the target. On death it plays the
 * hit effects and sets GameManager's gameoverStatus so the countdown stops. After two seconds it
 * shows the win dialog and possibly an ad, then raises the persisted level-unlock counter
 * ("trackcounter") and badge count (key "1") that the selection screens read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    public GameObject GunDialog1;
    public GameObject GunDialog2;
    public GameObject LevelwinDialog;
    public AudioSource LevelWin;
    public GameObject NextBtn;
    public Transform Blood;
    /// <summary>
    /// ApplyDamage subtracts the full 100, so the first call always enters the death branch, and
    /// health stays at or below zero afterwards.
    /// </summary>
    int health = 100;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Levels 1 and 2 set walk speed to 2 and level 4 doubles the animation rate; other levels
    /// leave the target as it is.
    /// </summary>
    public void RunEnemy()
    {

        if (GameManager.Instance.currentLevel == 1 || GameManager.Instance.currentLevel == 2)
        {
            gameObject.GetComponent<CharacterMovement>().moveSpeed = 2;
        }

        if (GameManager.Instance.currentLevel == 4)
        {
            gameObject.GetComponent<Animator>().speed = 2f;
        }

    }

    /// <summary>
    /// This is an iterator, so its body runs only when started with StartCoroutine; a plain call
    /// does nothing.
    /// </summary>
    public IEnumerator ApplyDamage()
    {
        Debug.Log("Damaged");
        health -= 100;
        if (health <= 0)
        {
            // Level 4 gets no blood and no death animation.
            if (GameManager.Instance.currentLevel != 4)
            {
                Instantiate(Blood, transform.position + new Vector3(0, 1, 0), Quaternion.identity);
                gameObject.GetComponent<Animator>().SetTrigger("Dead");
            }

            if (GameManager.Instance.currentLevel == 1 || GameManager.Instance.currentLevel == 2)
            {
                // Levels 1 and 2 are the ones RunEnemy made walk, so movement is switched off
                // there.
                gameObject.GetComponent<CharacterMovement>().enabled = false;
            }
            if (GameManager.Instance.currentLevel == 6)
            {
                NextBtn.SetActive(false);
            }
            // The countdown stops at the kill, so it cannot end the mission behind the win dialog.
            GameManager.Instance.gameoverStatus = true;
            // WaitForSeconds uses scaled time, so the dialog appears later while Time.timeScale is
            // below 1.
            yield return new WaitForSeconds(2);
            LevelWin.Play();
            LevelwinDialog.SetActive(true);

            if (!PlayerPrefsX.GetBool("sms_unlock_remove_ads"))
            {
                Debug.Log("Sequence 3");
                yield return new WaitForSeconds(1f);
                ConsoliAds.Instance.ShowSequence(3);
            }

            int numOfTrackUnlck = PlayerPrefs.GetInt("trackcounter", 0);
            int Badges = PlayerPrefs.GetInt("1", 1);

            // The counter moves only when the level won is the newest one unlocked. For example,
            // with a counter of 3, winning level 3 stores 4, while winning level 2 keeps 3. Once
            // the counter is 6 or more it no longer changes.
            if (numOfTrackUnlck < 6)
            {
                if (GameManager.Instance.currentLevel == numOfTrackUnlck)
                    PlayerPrefs.SetInt("trackcounter", GameManager.Instance.currentLevel + 1);
            }

            // The dialogs test the value before the increment. For example, a count of 3 stores 4
            // and shows GunDialog1, and a count of 6 stores 7 and shows GunDialog2.
            if (Badges < 7)
            {
                PlayerPrefs.SetInt("1", Badges + 1);
                if (Badges == 3)
                {
                    GunDialog1.SetActive(true);
                }
                else if (Badges == 6)
                {
                    GunDialog2.SetActive(true);
                }
            }

        }
    }
}
