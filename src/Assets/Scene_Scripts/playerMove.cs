/*
 * Runs the player. Each frame it moves forward while canMove, shows the score, steps runningSpeed
 * up by score, and calls ColorThemeObject.change whenever its rotation changes. Dropping below y
 * -3 ends the run once, saving the high score and gems and showing the results. A killScript hit
 * calls showWarning, which halts the player and starts a three-second prompt. If mainMenu's
 * CONTINUE calls survived in time, the run resumes; otherwise the player falls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playerMove : MonoBehaviour {
    public Button pauseButton;
    public GameObject continuePrefab;
    GameObject continueTimeLine;
    public float runningSpeed = 2f;
    public Animator anim;
    public ColorTheme ColorThemeObject;

    public bool canMove = true;
    public bool canDie = true;

    /// <summary>
    /// The theme changes only on frames where the rotation differs from this stored value.
    /// </summary>
    Vector3 lastRotation;

    public int score;
    public int currency;

    public Text scoreText;

    bool afterLife;

    public Text scoreT;
    public Text highScoreT;
    public Text gemsT;
    public Button replayB;
    public int costToSave;
    /// <summary>
    /// Gem total read from PlayerPrefs in Awake and after a continue; OnDeath adds this run's
    /// currency to it and saves it.
    /// </summary>
    public int temp;

    GameObject continuePlaying;
    GameObject continueGem;
    bool mustDie;

    public AdManager adsViewer;

    void Awake () {
        costToSave = 10;
        lastRotation = transform.eulerAngles;
        afterLife = false;
        temp = PlayerPrefs.GetInt("GEMCOUNT");
        continuePlaying = Camera.main.transform.FindChild("SpawnPositionForContinue").gameObject;
        continueGem = Camera.main.transform.FindChild("Continue Gem").gameObject;
        adsViewer = GameObject.Find("AdManager").GetComponent<AdManager>();
    }

    // Update is called once per frame
    void Update () {
        scoreText.text = "" + score;
	    if(canMove)
        {
            transform.Translate(Vector3.forward * runningSpeed * Time.deltaTime);
        }
        if(transform.tag == "Player")
        {
            if (lastRotation != transform.eulerAngles)
            {
                ColorThemeObject.change();
                lastRotation = transform.eulerAngles;
            }
        }
        // Speed steps by score: 1–2 give 7, 3–4 give 8, 5–8 give 9, 9–19 give 10, and 20 or more
        // gives 11. At score 0 the Inspector value stays, 2 by default.
        if(score>=1 && score<3)
        {
            runningSpeed = 7f;
        }
        if (score >= 3 && score < 5)
        {
            runningSpeed = 8f;
        }
        if (score >= 5 && score <9)
        {
            runningSpeed = 9f;
        }
        if (score >= 9 && score <20)
        {
            runningSpeed = 10f;
        }
        if (score >= 20 )
        {
            runningSpeed = 11f;
        }
        if (transform.position.y < -3 && !afterLife)
        {
            OnDeath();
        }
	}

    /// <summary>
    /// afterLife keeps this to one call per run. The high score is saved only when beaten, and this
    /// run's currency is added to temp and saved as GEMCOUNT, so temp 40 plus currency 7 saves 47.
    /// Camera follow and touch input then give way to the first three camera children and the
    /// result texts.
    /// </summary>
    void OnDeath()
    {
        afterLife = true;
        if (score > PlayerPrefs.GetInt("HIGHSCORE"))
        {
            PlayerPrefs.SetInt("HIGHSCORE", score);
        }
        temp = temp + currency;
        PlayerPrefs.SetInt("GEMCOUNT", temp);
        Camera.main.GetComponent<mainMenu>().scoreText.gameObject.SetActive(false);
        Camera.main.GetComponent<camScript>().enabled = false;
        Camera.main.GetComponent<touchControls>().enabled = false;
        Camera.main.transform.GetChild(0).gameObject.SetActive(true);
        Camera.main.transform.GetChild(1).gameObject.SetActive(true);
        Camera.main.transform.GetChild(2).gameObject.SetActive(true);
        gemsT.text = "x" + currency;
        scoreT.text = "Score:" + score;
        highScoreT.text = "Highest:" + PlayerPrefs.GetInt("HIGHSCORE");
        scoreT.gameObject.SetActive(true);
        highScoreT.gameObject.SetActive(true);
        gemsT.gameObject.SetActive(true);
        replayB.gameObject.SetActive(true);
    }

    public void RestartGame()
    {
        adsViewer.normalAd();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Called from killScript. mainMenu is re-enabled to handle touches, with character switching
    /// off and menuButtons refreshed to include the new prompt.
    /// </summary>
    public void showWarning()
    {
        canMove = false;
        mustDie = true;
        pauseButton.gameObject.SetActive(false);
        Camera.main.GetComponent<touchControls>().enabled = false;
        continuePlaying.SetActive(true);
        GameObject go = Instantiate(continuePrefab, continuePlaying.transform.position, continuePlaying.transform.rotation) as GameObject;
        go.name = "CONTINUE";
        continueTimeLine = go.transform.FindChild("TIMELINE").gameObject;

        // Without the Menu Button tag, mainMenu's raycast ignores the prompt, so the player cannot
        // continue without enough gems.
        if (PlayerPrefs.GetInt("GEMCOUNT") >= costToSave)
        {
            go.tag = "Menu Button";
        }else
        {
            go.tag = "Untagged";
        }
        continueGem.SetActive(true);
        continueGem.transform.GetChild(0).GetComponent<TextMesh>().text = "" + costToSave;
        Camera.main.GetComponent<mainMenu>().enabled = true;
        Camera.main.GetComponent<mainMenu>().playerSwitchinAllowed = false;
        Camera.main.GetComponent<mainMenu>().gemIcon.gameObject.SetActive(true);
        Camera.main.GetComponent<mainMenu>().totalGemsText.gameObject.SetActive(true);
        Camera.main.GetComponent<mainMenu>().menuButtons = GameObject.FindGameObjectsWithTag("Menu Button");
        StartCoroutine(deathTime(go));
    }

    /// <summary>
    /// Called by mainMenu after it deducts costToSave, and each continue doubles the next price:
    /// 10, 20, 40. Visible obstacles get delta 0, which obstacleScript treats as cleared, and are
    /// moved onto the player's path. Their x is matched to the player's when the player's yaw is
    /// under 1, and their z otherwise.
    /// </summary>
    public void survived()
    {
        pauseButton.gameObject.SetActive(true);
        temp = PlayerPrefs.GetInt("GEMCOUNT");
        continueTimeLine.SetActive(false);
        StopCoroutine(deathTime(null));
        costToSave *= 2;
        // With mustDie cleared, deathTime skips deathDone when its wait ends.
        mustDie = false;
        canMove = true;
        Camera.main.GetComponent<mainMenu>().gemIcon.gameObject.SetActive(false);
        Camera.main.GetComponent<mainMenu>().totalGemsText.gameObject.SetActive(false);
        Camera.main.GetComponent<mainMenu>().enabled = false;
        continueGem.SetActive(false);
        continuePlaying.SetActive(false);
        
        Camera.main.GetComponent<touchControls>().enabled = true;
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        foreach (GameObject go in obstacles)
        {
            if (go.GetComponent<Renderer>().isVisible)
            {
                go.GetComponent<obstacleScript>().delta = 0;
                if (transform.eulerAngles.y >= 0f)
                {
                    if (transform.eulerAngles.y < 1)
                    {
                        go.transform.position = new Vector3(transform.position.x, go.transform.position.y, go.transform.position.z);
                    }
                    else
                    {

                        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, transform.position.z);
                    }
                }else
                {
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, transform.position.z);
                }
            }
        }
        
    }

    /// <summary>
    /// Hides the Shadow child and hands the body to physics, so it falls until the y &lt; -3 check
    /// in Update calls OnDeath.
    /// </summary>
    void deathDone()
    {
        transform.FindChild("Shadow").gameObject.SetActive(false);
        GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Waits three seconds, then removes the prompt and the gem display. It makes the player fall
    /// only if mustDie is still set.
    /// </summary>
    IEnumerator deathTime(GameObject go)
    {
        
        print("death in 3");
        yield return new WaitForSeconds(3f);
        Destroy(go);
        continueGem.SetActive(false);
        Camera.main.GetComponent<mainMenu>().gemIcon.gameObject.SetActive(false);
        Camera.main.GetComponent<mainMenu>().totalGemsText.gameObject.SetActive(false);
        if(mustDie)
        {
            deathDone();
        }
    }
}
