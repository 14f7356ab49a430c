/*
 * Drives one play level: on scene load it reads the saved level number, turns on that level's
 * object and sets the health bars, enemy target and spawn point. Damage and kills come in through
 * CalculatePlayerHealth and TotalKill, which start the game-over or completion coroutine. Both
 * coroutines wait, show at most one ad, open a menu panel and pause time; UnLoadMenu resumes it.
 * Progress is kept in the PlayerPrefs keys myLevel, levelup and TotalKills, which the level-select
 * buttons also use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Heyzap;


public class GameManager : MonoBehaviour {

    private int enemyCount;
    /// <summary>
    /// Guards against starting MenuGameOver more than once when further hits land after health has
    /// dropped below 20.
    /// </summary>
    private bool gameover;
    private int total_enemy;

    public GameObject player;                         //User instance
    public GameObject[] PlayerPoints;
    public GameObject[] Levels;
    public Slider PlayerHealth;
    public Slider EnemyHealth;
    public GameObject[] menues;
    int target_enemy;
    /// <summary>
    /// Kept in step with the PlayerHealth slider, since both are lowered by the same amount;
    /// playerPosition only overwrites it for levels 5 to 7, so levels 1 to 4 use this starting 300.
    /// </summary>
    public float health = 300;                        //User Health
    /// <summary>
    /// Static, so every GameManager shares one value; it is true while a panel opened by LoadMenu
    /// is showing.
    /// </summary>
    public static bool is_touch = false;


    void Awake()
    {

    }

	// Use this for initialization
	void Start()
    {
        is_touch = false;
        gameover = false;
        enemyCount = 0;

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        // GetInt returns 0 for a missing key, so a first run sets levelup to 2, which unlocks only
        // level 1 because level buttons need a number below levelup.
        if(PlayerPrefs.GetInt("levelup") == 0)
        {
            PlayerPrefs.SetInt("levelup", 2);
        }

        if(Application.loadedLevelName == "1")
        {
            // Levels is indexed by the level number itself, so it needs at least myLevel + 1
            // entries.
            Levels[PlayerPrefs.GetInt("myLevel")].SetActive(true);
            playerPosition();
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits only from the main menu; in a play level it does nothing.
            if (GameObject.Find("MainMenu") || Application.loadedLevelName == "MainMenu")
            {
                Application.Quit();
            }
        }
    }

    void CalculatePlayerHealth(float hp)
    {
        // Example: at 300 health, three hits of 100 leave 0, which is below 20 and ends the game,
        // and the slider drops by the same 100 each time.
        health -= hp;
        PlayerHealth.value -= hp;

        // The game ends below 20, not at zero, so a player left with 15 health has already lost.
        if (health < 20 && !gameover)
        {
            gameover = true;
            StartCoroutine(MenuGameOver());
        }
    }

    public void LoadMenu(int index)
    {
        is_touch = true;
        menues[index].SetActiveRecursively(true);
    }

    public void UnLoadMenu(int index)
    {
        is_touch = false;
        menues[index].SetActiveRecursively(false);
        Time.timeScale = 1;
    }

    void TotalKill(int enemy_kill)
    {
        enemyCount += enemy_kill;
        Debug.Log("enemyCount :" + enemyCount);
        // The enemy slider counts down from the target that playerPosition sets for this level,
        // one step per kill.
        EnemyHealth.value -= enemy_kill;
        Debug.Log(enemy_kill);

        // Lifetime kills are saved across sessions, apart from the per-level enemyCount.
        PlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills") + enemy_kill);


        // A level completes when enemyCount equals exactly the target that playerPosition gives
        // EnemyHealth; a level number outside 1 to 7 never completes here.
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            if (enemyCount == 6)

                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            if (enemyCount == 8)
                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {
            if (enemyCount == 14)
                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 4)
        {
            if (enemyCount == 15)
                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 5)
        {
            if (enemyCount == 16)
                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 6)
        {
            if (enemyCount == 15)
                StartCoroutine(MenuComplete());
        }
        else if (PlayerPrefs.GetInt("myLevel") == 7)
        {
            if (enemyCount == 7) 
                StartCoroutine(MenuComplete());
        }

    }

    void PlayerPrefSet()
    {

        if (PlayerPrefs.GetInt("myLevel") < PlayerPrefs.GetInt("levelup"))
        {

            // Unlocks the next level only when the level just won is the newest unlocked one.
            // Example: myLevel 1 with levelup 2 gives levelup 3, while replaying level 1 later
            // with levelup 3 changes nothing.
            if (PlayerPrefs.GetInt("levelup") - PlayerPrefs.GetInt("myLevel") == 1)
            {
                PlayerPrefs.SetInt("levelup", PlayerPrefs.GetInt("levelup") + 1);

            }
        }
    }
    IEnumerator MenuComplete()
    {
        PlayerPrefSet();

        // WaitForSeconds runs on scaled time, which is why timeScale is set to 0 only at the end;
        // pausing earlier would stall these waits.
        yield return new WaitForSeconds(3);

        // Shows at most one ad, trying Unity Ads first, then a Heyzap interstitial, then a Heyzap
        // video, and moves on if none is ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady()) 
        { 
            UnityEngine.Advertisements.Advertisement.Show(); 
        }
        else if (HZInterstitialAd.IsAvailable()) 
        { 
            HZInterstitialAd.Show();
        } 
        else if (HZVideoAd.IsAvailable()) 
        {
            HZVideoAd.Show(); 
        }
        
        yield return new WaitForSeconds(.5f);
        LoadMenu(3);
        // Reset so that the next round starts counting from zero.
        enemyCount = 0;
        Time.timeScale = 0;

    }

    IEnumerator MenuGameOver()
    {
        yield return new WaitForSeconds(3);

        if (UnityEngine.Advertisements.Advertisement.IsReady()) 
        {
            UnityEngine.Advertisements.Advertisement.Show();
        } 
        else if (HZInterstitialAd.IsAvailable()) 
        {
            HZInterstitialAd.Show(); 
        } 
        else if (HZVideoAd.IsAvailable()) 
        { 
            HZVideoAd.Show(); 
        }
        
        yield return new WaitForSeconds(.5f);
        LoadMenu(2);
        Time.timeScale = 0;
    }

    public void playerPosition()
    {
        // Level 1 uses a plain if and keeps the player's position in the scene; levels 2 to 7 move
        // the player to PlayerPoints[myLevel - 2].
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;

            target_enemy = 6;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
        }

        if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;

            target_enemy = 8;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[0].transform.position;

        }
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {

            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;

            target_enemy = 14;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[1].transform.position;

        }
        else if (PlayerPrefs.GetInt("myLevel") == 4)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;

            target_enemy = 15;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[2].transform.position;

        }
        else if (PlayerPrefs.GetInt("myLevel") == 5)
        {
            // Only levels 5 to 7 raise the health field along with the slider.
            PlayerHealth.maxValue = 400;
            PlayerHealth.value = 400;
            health = 400;

            target_enemy = 16;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[3].transform.position;

        }
        else if (PlayerPrefs.GetInt("myLevel") == 6)
        {
            PlayerHealth.maxValue = 500;
            PlayerHealth.value = 500;
            health = 500;

            target_enemy = 15;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[4].transform.position;

        }
        else if (PlayerPrefs.GetInt("myLevel") == 7)
        {
            PlayerHealth.maxValue = 500;
            PlayerHealth.value = 500;
            health = 500;

            target_enemy = 7;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = PlayerPoints[5].transform.position;

        }
    }

   
}
