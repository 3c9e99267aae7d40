/*
 * Drives the start menu on the main camera. Each frame it refreshes the gem total and the current
 * model's unlock cost, and turns touches into raycasts against "Menu Button" colliders or the
 * player model. PLAY starts the run only when the current model is unlocked, and StartGame then
 * hands control to camScript, touchControls and playerMove and disables this component. playerMove
 * re-enables it for the continue prompt, where CONTINUE spends gems and calls back into
 * playerMove.survived.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {
    public Text scoreText;

    public Text totalGemsText;
    public Text OKText;
    public Button pauseButton;
    public Button unlockButton;
    public RawImage gemIcon;

    /// <summary>
    /// The first child of lockModel; its own first child holds the TextMesh that shows the current
    /// model's cost.
    /// </summary>
    GameObject costView;

    public GameObject[] menuButtons;

    public GameObject[] models;
    public GameObject lockModel;
    GameObject player;
    /// <summary>
    /// Index into models of the character on show; changeCharacter advances it and wraps from the
    /// last entry to 0.
    /// </summary>
    int curModel;

    /// <summary>
    /// Set when a character change happens and cleared when a touch begins or P is pressed, so one
    /// held touch on the player changes the model only once.
    /// </summary>
    bool hasChangedOnce;

    public Animator currentAnimation;

    /// <summary>
    /// playerMove.showWarning clears this, so during the continue prompt neither the earn button
    /// nor character changes are available.
    /// </summary>
    public bool playerSwitchinAllowed;

    public GameObject particles;

    public GameObject TAPTOCHANGE;

    public AdManager adsViewer;

    public RectTransform OK;

    public AudioSource[] thisSource;

    public RawImage Credits;

    public GameObject CreditCollider;

    void Awake()
    {
        // Filled in Awake so the sources exist before Start plays index 2, which needs at least
        // three AudioSources on this object.
        thisSource = GetComponents<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        adsViewer = GameObject.Find("AdManager").GetComponent<AdManager>();
        unlockButton.gameObject.SetActive(false);

        costView = lockModel.transform.GetChild(0).gameObject;

        playerSwitchinAllowed = true;

        curModel = 0;
        
        player = GameObject.FindGameObjectWithTag("Player");
        menuButtons = GameObject.FindGameObjectsWithTag("Menu Button");
        hasChangedOnce = false;

        // Some models keep their Animator on their first child rather than on the root, so the
        // lookup falls back to that child.
        currentAnimation = models[curModel].GetComponent<Animator>();

        if (currentAnimation == null)
        {
            currentAnimation = models[curModel].transform.GetChild(0).GetComponent<Animator>();
        }
        
        thisSource[2].Play();
    }

    // Update is called once per frame
    void Update()
    {
        

        if(playerSwitchinAllowed)
        {
            adsViewer.showEarnButton();
        }

        totalGemsText.text = "x" + PlayerPrefs.GetInt("GEMCOUNT");

        // Reads lockScript from the current model, so every entry in models needs one.
        costView.transform.GetChild(0).GetComponent<TextMesh>().text = "" + models[curModel].GetComponent<lockScript>().cost;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartGame();
        }
        // P stands in for a touch on the player: pressing clears the once-flag and releasing
        // changes character.
        if(Input.GetKeyDown(KeyCode.P))
        {
            hasChangedOnce = false;
        }
        if (Input.GetKeyUp(KeyCode.P))
        {
            changeCharacter();
        }

        // Touches are handled in every frame they last, not only when they begin; only
        // hasChangedOnce keeps a held touch on the player from switching characters repeatedly.
        foreach(Touch touch in Input.touches)
        {
            if(touch.phase == TouchPhase.Began)
            {
                hasChangedOnce = false;
            }

            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == "Menu Button")
                {
                    if (hit.collider.name == "PLAY")
                    {
                        if (!models[curModel].GetComponent<lockScript>().isLocked)
                        {
                            StartGame();

                            // With breakEffectOn the button shatters: the parent and each child
                            // become physics-driven, each child is pushed forward with a force of
                            // 200, and then all children are detached.
                            if (hit.collider.GetComponent<menu_Effects>().breakEffectOn)
                            {
                                hit.collider.GetComponent<Rigidbody>().isKinematic = false;
                                hit.collider.GetComponent<BoxCollider>().enabled = false;
                                for (int i = 0; i < hit.collider.transform.childCount; i++)
                                {
                                    hit.collider.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                    hit.collider.transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward * 200f);
                                }
                                hit.collider.transform.DetachChildren();
                            }
                        }
                        else if (models[curModel].GetComponent<lockScript>().isLocked)
                        {
                            showOK("Select unlocked character to play");
                        }
                    }else if(hit.collider.name == "ABOUT")
                    {
                        showCredits();
                    }else if (hit.collider.name == "EXIT")
                    {
                        QuitGame();
                    }
                    else if (hit.collider.name == "CONTINUE")
                    {
                        // CONTINUE is the prompt spawned by playerMove.showWarning, and it carries
                        // the Menu Button tag only when the gems covered costToSave at that
                        // moment.
                        hit.collider.GetComponent<Rigidbody>().isKinematic = false;
                        hit.collider.GetComponent<BoxCollider>().enabled = false;
                        for (int i = 0; i < hit.collider.transform.childCount; i++)
                        {
                            hit.collider.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                            hit.collider.transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward * 200f);
                        }
                        hit.collider.transform.DetachChildren();
                        //subtract points now
                        int gemCount = PlayerPrefs.GetInt("GEMCOUNT");
                        // The cost comes straight off the saved GEMCOUNT before survived reloads
                        // temp from it, so the deduction carries into the end-of-run total.
                        gemCount -= player.GetComponent<playerMove>().costToSave;
                        PlayerPrefs.SetInt("GEMCOUNT", gemCount);
                        player.GetComponent<playerMove>().survived();
                    }
                }else if(hit.collider.tag == "Player" && !hasChangedOnce)
                {
                    // Tapping the player model hides the tap hint and shows the next character.
                    TAPTOCHANGE.gameObject.SetActive(false);
                    changeCharacter();
                }
            }
        }
    }

    /// <summary>
    /// Switches from the menu to play: it hides the menu widgets, enables camera follow and touch
    /// controls on this object, and frees the player. It then disables this component, which stops
    /// its Update and touch handling.
    /// </summary>
    public void StartGame()
    {
        unlockButton.gameObject.SetActive(false);
        adsViewer.hideEarnButton();
        particles.SetActive(true);
        TAPTOCHANGE.SetActive(false);
        gemIcon.gameObject.SetActive(false);
        totalGemsText.gameObject.SetActive(false);
        GetComponent<camScript>().enabled = true;
        GetComponent<touchControls>().enabled = true;
        player.GetComponent<playerMove>().canMove = true;
        pauseButton.gameObject.SetActive(true);
        scoreText.gameObject.SetActive(true);
        GetComponent<mainMenu>().enabled = false;
        currentAnimation.Play("Walking", -1, 0f);
    }

    public void QuitGame()
    {
        print("quitting Game...");
        Application.Quit();
    }

    public void showInfo()
    {

    }

    /// <summary>
    /// The index steps back one so that changeCharacter, which always advances by one, shows the
    /// same model again with its new lock state.
    /// </summary>
    public void unlockCharacter()
    {
        models[curModel].GetComponent<lockScript>().unlock();
        
        curModel--;
        changeCharacter();
    }

    /// <summary>
    /// Advances to the next model and wraps from the last to 0, so with three models the order is
    /// 0, 1, 2, 0. On wrap, the lock display is hidden without checking models[0]. Otherwise the
    /// saved PlayerPrefs flag is applied first, and then lockModel and the unlock button follow the
    /// new model's isLocked.
    /// </summary>
    void changeCharacter()
    {
        if(playerSwitchinAllowed)
        {
            hasChangedOnce = true;
            if (curModel == models.Length - 1)
            {
                unlockButton.gameObject.SetActive(false);
                lockModel.SetActive(false);
                
                models[0].SetActive(true);
                models[curModel].SetActive(false);
                currentAnimation = models[0].GetComponent<Animator>();
                curModel = 0;
            }
            else{
                models[curModel].SetActive(false);
                models[curModel + 1].SetActive(true);

                currentAnimation = models[curModel + 1].GetComponent<Animator>();

                if (currentAnimation == null)
                {
                    currentAnimation = models[curModel + 1].transform.GetChild(0).GetComponent<Animator>();
                }
                if (PlayerPrefs.GetInt(models[curModel + 1].GetComponent<lockScript>().nameOfPrefab) > 0)
                {
                    models[curModel + 1].GetComponent<lockScript>().isLocked = false;
                }
                if (!models[curModel + 1].GetComponent<lockScript>().isLocked)
                {
                    lockModel.SetActive(false);
                    unlockButton.gameObject.SetActive(false);
                    curModel++;
                }else if (models[curModel + 1].GetComponent<lockScript>().isLocked)
                {
                    lockModel.SetActive(true);
                    unlockButton.gameObject.SetActive(true);
                    curModel++;
                }
            }
        }
        
    }

    public void showRewarded()
    {
        adsViewer.rewardedAd();
    }

    /// <summary>
    /// The message panel and the credits both switch CreditCollider on, and their hide methods
    /// switch it off.
    /// </summary>
    public void showOK(string message)
    {
        OK.gameObject.SetActive(true);
        OKText.text = message;
        showWorldCollider();
    }

    public void hideOK()
    {
        OK.gameObject.SetActive(false);
        hideWorldCollider();
    }

    public void showCredits()
    {
        Credits.gameObject.SetActive(true);
        showWorldCollider();
    }

    public void hideCredits()
    {
        Credits.gameObject.SetActive(false);
        hideWorldCollider();
    }

    public void showWorldCollider()
    {
        CreditCollider.SetActive(true);
    }
    public void hideWorldCollider()
    {
        CreditCollider.SetActive(false);
    }

    public void loadAddress(string address)
    {
        Application.OpenURL(address);
    }

}
