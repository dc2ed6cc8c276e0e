/*
 * Drives the game's menus and its stored economy. One UIManager instance survives scene loads and
 * switches the menu panels assigned in the Inspector. Cash, owned cars and environments, the
 * chosen car and the gyro setting are all kept in PlayerPrefs. Play leads to car selection and
 * then environment selection, where an owned environment loads its scene; buying deducts cash and
 * marks the item owned, and too little cash opens the advert panel. During a run, other components
 * call the pause, resurrect and game-over methods: a finished video revives the player, and game
 * over banks the run's score as cash.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {
    //Main Menü
    public GameObject _MainMenu;
    //Araç Seçim Ekranı
    public GameObject _CarSelectionMenu;
    //Canlan Ekranı
    public GameObject _ResurrectMenu;
    // Harita Seçim Ekranı
    public GameObject _EnvironmentSelectionMenu;
    //Loading Ekranı
    public GameObject _Loading;
    //Pause Ekranı
    public GameObject _PauseMenu;
    //Oyun Bitti Ekranı
    public GameObject _GameOverMenu;
    public GameObject moreGamesWindow;
    //Reklam Ekranı
    public GameObject _AdvertMenu;
    //Ayarlar Ekranı
    public GameObject _SettingScreen;


    public Text CarSelectionCashText;
    public Text EnvironmentSelectionCashText;
    public Text AdvertCashText;

    /// <summary>
    /// Set by the first UIManager whose Start runs, so Instance reads null before that.
    /// </summary>
    private static UIManager _instance;
    public static UIManager Instance {
        get { return _instance; }
    }
    /// <summary>
    /// Points from the current run; ShowGameOverMenu adds them to cash and then resets them to
    /// zero.
    /// </summary>
    public int score;

    /// <summary>
    /// Indexed by the zero-based item index used in the "Car:N" and "Environment:N" keys and
    /// derived from UI object names; every index reaching these arrays must be within their length.
    /// </summary>
    public int[] CarPrices;
    public int[] EnvironmentPrices;

   

    // Use this for initialization
    void Start() {
        Advertisement.Initialize("UNITY_ADS_GAME_ID",false);
        AdmobPlugin.CreateInterstitial("ADMOB_INTERSTITIAL_UNIT_ID",false);
        KTGameCenter.SharedCenter().Authenticate();

        // Only the first instance keeps running; it is kept across scene loads, and any later
        // copy, such as one in a reloaded menu scene, is destroyed at once so the first one's
        // panel references stay in use.
        if (_instance == null)
        {
            _instance = this;
            // First launch only: grants 300 cash and unlocks car 0 and environment 0, so a new
            // player always has something to pick.
            if (!PlayerPrefs.HasKey("_Cash"))
            {
                PlayerPrefs.SetInt("_Cash", 300);
                PlayerPrefs.SetInt("Car:0", 1);
                PlayerPrefs.SetInt("Environment:0", 1);


                PlayerPrefs.Save();
            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            AudioManager.Instance.PlayMenuBG();
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    //PLAY BUTTON
    public void OnPlayClick()
    {
        // The price refresh runs after the panel is activated because FindGameObjectsWithTag
        // returns only active objects, so the tagged car entries must already be visible.
        SetCashLabels();
        _CarSelectionMenu.SetActive(true);
        SetCarPrices();
        AudioManager.Instance.ButtonClickSound();
    }


   

    // AYARLAR BUTONU
    public void OnSettingsClick()
    {
        _SettingScreen.SetActive(true);
        AudioManager.Instance.ButtonClickSound();
    }
   
    public void OnAdvertMoreClick()
    {
        AudioManager.Instance.ButtonClickSound();
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0));
            PlayerPrefs.Save();

            SetCashLabels();
        }

    }
    public void OnRateUSClick()
    {
        AudioManager.Instance.ButtonClickSound();
        Application.OpenURL("itms://itunes.apple.com/us/app/apple-store/APP_STORE_ID?mt=8");
    }
    public void privacy()
    {
        AudioManager.Instance.ButtonClickSound();
        Application.OpenURL("https://privacy.example/policy");
    }
    public void YuksekSkorlar()
    {
        AudioManager.Instance.ButtonClickSound();
        KTGameCenter.SharedCenter().ShowLeaderboard("122112");
    }
    // KAZAN BUTONU
    public void OnGiftClick()
    {
        AudioManager.Instance.ButtonClickSound();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions());
        }
        PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0));
        PlayerPrefs.Save();

        SetCashLabels();
        AdsManager.Instance.ShowRewardedVideoAds();
    }
    public void OnFreeGames() {
        AudioManager.Instance.ButtonClickSound();
        AdsManager.Instance.ShowMoreGames();
    }
    public void OnSettingsSelection(int index) {
        AudioManager.Instance.ButtonClickSound();
        // Index 1 stores IsGyro as 0; any other index stores 1.
        if (index == 1) {
            PlayerPrefs.SetInt("IsGyro", 0);
        }
        else
        {
            PlayerPrefs.SetInt("IsGyro", 1);
        }
        PlayerPrefs.Save();
        // Closing the panel also plays its own click, so this path plays the click sound twice.
        SettingCloseButton();
    }
    public void OnCarSelection(int index)
    {
        AudioManager.Instance.ButtonClickSound();
        // Already owned: the choice is stored under "SelectedCar:" and the flow moves on to the
        // environment panel, refreshing its prices once it is active.
        if (PlayerPrefs.GetInt("Car:" + index, 0) == 1)
        {
            PlayerPrefs.SetInt("SelectedCar:", index);
            PlayerPrefs.Save();

            _CarSelectionMenu.SetActive(false);
            _EnvironmentSelectionMenu.SetActive(true);
            SetEnvironmentPrices();
        }
        else if (PlayerPrefs.GetInt("_Cash", 0) >= CarPrices[index])
        {
            PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) - CarPrices[index]);
            PlayerPrefs.SetInt("Car:" + index, 1);
            PlayerPrefs.Save();
            SetCarPrices();
           
        }
        else
        {
            // Not owned and not affordable: the advert panel is opened instead.
            _AdvertMenu.SetActive(true);
        }
    }

    public void OnEnvironmentSelection(int index)
    {
        AudioManager.Instance.ButtonClickSound();
        if (PlayerPrefs.GetInt("Environment:" + index, 0) == 1)
        {
            _EnvironmentSelectionMenu.SetActive(false);
            _MainMenu.SetActive(false);
            _Loading.SetActive(true);
            AdmobPlugin.ShowInterstitial();
            // Environment N loads build scene N + 2; OnMainMenuClick loads scene 0 as the menu.
            SceneManager.LoadScene(index + 2);
            AudioManager.Instance.StopBG();
        }
        else if (PlayerPrefs.GetInt("_Cash", 0) >= EnvironmentPrices[index])
        {
            PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) - EnvironmentPrices[index]);
            PlayerPrefs.SetInt("Environment:" + index, 1);
            PlayerPrefs.Save();
            SetEnvironmentPrices();

        }
        else
        {
            _AdvertMenu.SetActive(true);
        }
    }
    public void HideLoading()
    {
        _Loading.SetActive(false);
    }
    // ANA MENÜ TUŞU
    public void OnMainMenuClick()
    {
        AudioManager.Instance.ButtonClickSound();
        AudioManager.Instance.PlayMenuBG();
        // Hides the in-game panels and restores the menu on this persistent object before scene 0
        // loads.
        _GameOverMenu.SetActive(false);
        _PauseMenu.SetActive(false);
        _MainMenu.SetActive(true);
        SceneManager.LoadScene(0);
        AdmobPlugin.ShowInterstitial();
        // Resets the time scale to 1 so the menu scene does not stay slowed or frozen.
        Time.timeScale = 1;
    }
    //pause ekranındaki oyun devam butonu
    public void OnResumeClick()
    {
        AudioManager.Instance.ButtonClickSound();
        GameObject.Find("Controller").GetComponent<VehicleManager>().OnPauseClick();
    }
    
    public void ShowPauseMenu() {
        _PauseMenu.SetActive(true);
    }

    public void HidePauseMenu()
    {
        _PauseMenu.SetActive(false);
    }

    public void skoruisle()
    {
        KTGameCenter.SharedCenter().SubmitScore(Instance.score, "122112");
    }

    // BÖLÜM BİTTİ ALANI
    public void ShowGameOverMenu()
    {
        // The run's score is added to stored cash and saved before the labels are refreshed.
        AdsManager.Instance.ShowInterstitial();
        PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) + score);
        PlayerPrefs.Save();
        SetCashLabels();

        // Zeroed after banking, so a second call in a row adds nothing.
        score = 0;
        Debug.Log("UIManager.Instance.score = (int)");

        _GameOverMenu.SetActive(true);
    }
    //Canlan Ekranı
    public void ShowResurrectMenu()
    {
        // Stops the run while the revive choice is shown; RestartNow sets the flag back to true.
        GameObject.Find("Controller").GetComponent<GameController>().isGameRunning = false;
        _ResurrectMenu.SetActive(true);
    }

    public void HideGameOverMenu() {
        _GameOverMenu.SetActive(false);
    }
    // Araba fiyatlarının ayarlanması
    public void SetCarPrices()
    {
        GameObject[] carList = GameObject.FindGameObjectsWithTag("CarUI");

        for (int i = 0; i < carList.Length; i++)
        {
            // The fifth character of the object name must be a single digit; it is parsed and
            // reduced by one, so a name whose fifth character is 3 maps to index 2. Only digits 1
            // to 9 give valid indices.
            int index = int.Parse(carList[i].name.Substring(4, 1)) - 1;

            if (PlayerPrefs.GetInt("Car:" + index, 0) == 1) //satın alındı
            {
                // The "Image" child is the price overlay: hidden for owned items, and shown with
                // the price for locked ones.
                carList[i].transform.FindChild("Image").gameObject.SetActive(false);
            }
            else  // satın alınmadı
            {
                carList[i].transform.FindChild("Image").gameObject.SetActive(true);
                carList[i].transform.FindChild("Image").GetComponentInChildren<Text>().text = string.Empty + CarPrices[index];
            }
        }
        SetCashLabels();

    }

    // Harita fiyatlarının ayarlanması
    public void SetEnvironmentPrices()
    {
        GameObject[] envList = GameObject.FindGameObjectsWithTag("EnvUI");

        for (int i = 0; i < envList.Length; i++)
        {
            // Same name-to-index rule as in SetCarPrices.
            int index = int.Parse(envList[i].name.Substring(4, 1)) - 1;

            Debug.Log("Index : " + index);
            if (PlayerPrefs.GetInt("Environment:" + index, 0) == 1) //satın alındı
            {
                envList[i].transform.FindChild("Image").gameObject.SetActive(false);
            }
            else  // satın alınmadı
            {
                envList[i].transform.FindChild("Image").gameObject.SetActive(true);
                envList[i].transform.FindChild("Image").GetComponentInChildren<Text>().text = string.Empty + EnvironmentPrices[index];
            }
        }
        SetCashLabels();
    }

    public void SetCashLabels()
    {
        // Each label reads the stored cash value, so it reflects only what has already been
        // written to PlayerPrefs.
        AdvertCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
        CarSelectionCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
        EnvironmentSelectionCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
    }

    public void AdvertCloseButton()
    {
        AudioManager.Instance.ButtonClickSound();
        _AdvertMenu.SetActive(false);
    }
    public void SettingCloseButton()
    {
        AudioManager.Instance.ButtonClickSound();
        _SettingScreen.SetActive(false);
    }
    public void CarSelectionCloseButton()
    {
        AudioManager.Instance.ButtonClickSound();
        _CarSelectionMenu.SetActive(false);
    }
    public void EnvironmentSelectionCloseButton()
    {
        AudioManager.Instance.ButtonClickSound();
        _EnvironmentSelectionMenu.SetActive(false);
    }
    public void OnShowVideo()
    {
        ShowOptions so = new ShowOptions();
        // The callback lets the outcome of the video decide whether the player is revived.
        so.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady())
        {
            Advertisement.Show(so);
        }
    }
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                // Only a finished video revives the player; a skipped or failed one leaves the
                // resurrect panel open.
                RestartNow();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void OnGameOverClick()
    {
        AudioManager.Instance.ButtonClickSound();
        // The score is submitted before ShowGameOverMenu, because that method resets score to
        // zero.
        KTGameCenter.SharedCenter().SubmitScore(Instance.score, "145318");
        _ResurrectMenu.SetActive(false);
        ShowGameOverMenu();
    }

    public void RestartNow()
    {
        // Moves the player back to x = 0 while keeping its current y and z, then clears its
        // rotation and repairs damage before the run resumes.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, GameObject.FindGameObjectWithTag("Player").transform.position.y, GameObject.FindGameObjectWithTag("Player").transform.position.z);


        GameObject.FindGameObjectWithTag("Player").transform.rotation = Quaternion.identity;
        GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleDamage>().Repair();
        GameObject.Find("Controller").GetComponent<GameController>().isGameRunning = true;
        _ResurrectMenu.SetActive(false);
    }
  
}
