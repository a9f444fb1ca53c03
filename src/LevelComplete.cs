/*
 * Ends missions through trigger contacts on this object. In level 4, Start first places the Bus at
 * a fixed pose. OnTriggerEnter returns IEnumerator, so Unity runs it as a coroutine and its
 * half-second waits hold the rest of each branch. Touching an object tagged "man" sets
 * gameoverStatus, slides in the game-over dialog and then deactivates this object. Touching
 * "collider" slides in the win dialog and then advances the persisted unlock counter. Touching
 * "Level1" stops the Bus and walks a student to the "line" object, while the other level names
 * only log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelComplete : MonoBehaviour {
    public Rigidbody Bus;
    public GameObject Gameoverdialog;
    public GameObject NextBtn;
    public GameObject windialog;
    public Animation[] student1;

    public GameObject Level1;
    public GameObject PostLevel1;

    public GameObject Level2;
    public GameObject PostLevel2;

    public GameObject Level3;
    public GameObject PostLevel3;

    public GameObject Level5;
    public GameObject PostLevel5;

    public GameObject Level6;
    public GameObject PostLevel6;
    public GameObject PostLevel6b;

    public AudioSource LevelFail;
    public AudioSource Levelwin;
    // Use this for initialization
    void Start () {
        if (GameManager.Instance.currentLevel == 4)
        {
            // Position is set in local space, but rotation is set in world Euler angles.
            Bus.gameObject.transform.localPosition = new Vector3(-72.314f, 160.16f, 480.03f);
            Bus.gameObject.transform.eulerAngles = new Vector3(0,0,0);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Uses the same rule as EnemyHit: the counter advances only when the current level equals it
    /// and the counter is below 6.
    /// </summary>
    void UnlockLevel()
    {
        int numOfTrackUnlck = PlayerPrefs.GetInt("trackcounter", 0);

        if (numOfTrackUnlck < 6)
        {
            if (GameManager.Instance.currentLevel == numOfTrackUnlck)
                PlayerPrefs.SetInt("trackcounter", GameManager.Instance.currentLevel + 1);
        }
    }

    public IEnumerator OnTriggerEnter(Collider col)
    {
        Debug.Log("Triggered");
        // This branch matches by tag; every later branch matches by object name.
        if (col.gameObject.tag == "man")
        {
            GameManager.Instance.gameoverStatus = true;
            // The dialog bounces to local (0, 0, 6) in 0.5 seconds, and the wait below matches
            // that time.
            iTween.MoveTo(Gameoverdialog, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
            yield return new WaitForSeconds(.5f);
            // Deactivating this object ends further trigger handling by it.
            gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "Level1")
        {
           
            // Making the Bus kinematic stops physics from moving it away from the pose set next.
            Bus.isKinematic = true;
            Bus.gameObject.transform.localPosition = new Vector3(-93.66f, 160.1f, 209.9f);
            Bus.gameObject.transform.eulerAngles = new Vector3(0, -90, 0);
            student1[0].Play("walk");
            // Moves the student in 4 seconds, linearly, to the local x and z of the object named
            // "line", keeping its own y.
            iTween.MoveTo(student1[0].gameObject, iTween.Hash("z", GameObject.Find("line").transform.localPosition.z, "x", GameObject.Find("line").transform.localPosition.x, "islocal", true, "easeType", iTween.EaseType.linear, "time", 4f));
        }
        else if(col.gameObject.name == "Level2")
        {
            Debug.Log("Level 2!");
        }
        else if (col.gameObject.name == "Level3")
        {
            Debug.Log("Level 3!");
        }
        else if( col.gameObject.name == "Level5")
        {
            Debug.Log("Level 5!");
        }
        else if(col.gameObject.name == "Level6")
        {
            Debug.Log("Level 6!");
        }
        else if (col.gameObject.name == "Level4")
        {
            Debug.Log("Level 4!");
        }
        else if (col.gameObject.name == "collider")
        {
            if (GameManager.Instance.currentLevel == 6)
            {
                // Level 6 gets no Next button in its win dialog.
                NextBtn.SetActive(false);
            }
            iTween.MoveTo(windialog, iTween.Hash("x", 0f, "y", 0f, "z", 6f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
            yield return new WaitForSeconds(.5f);
            // The unlock happens only after the dialog's half-second tween.
            UnlockLevel();
        }
    }
}
