/*
 * Drives the main menu. It restores the saved vehicle index and shows one vehicle model at a time,
 * and it lets the player browse vehicles, buy them with saved cash and start the game. Vehicle
 * ownership, cash, the selected index and the sound setting all live in PlayerPrefs, so
 * Vehicle_locking_Status and Purchase_vehical must agree on the same key and price for each index.
 * Start schedules Load_next_Scene after half a second, which begins loading the gameplay scene
 * with activation held back. Play later releases that load, while Update mirrors load progress on
 * the bars and routes the Escape key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu controller for vehicle selection, purchase, sound toggle and background loading of the
/// gameplay scene. vehicle_no is the index of the vehicle currently shown and is kept in the range
/// 0 to Player.Length - 1.
/// </summary>
public class Menu_handler : MonoBehaviour {
    /// <summary>
    /// Vehicle models shown in the menu, indexed like vehicle_no. Only the model at vehicle_no is
    /// switched on by this class, and Next and Previous hide the old one before showing the new
    /// one. The saved index read in Start must be below the array's length.
    /// </summary>
    public GameObject[] Player;
    int vehicle_no;
    public GameObject loading_Bar, vehicle_selection_panel, play_btn, lock_btn, not_enough_cash, Quit_Panel,Camera_obj,Sound_on,Sound_off;
    public GameObject Main_menupanel, ins_text, Loading_Start;
    public Text Price_text, cash_text;
    public Image fillingBar, fillingBar2;
    public Text FillPercent;
    /// <summary>
    /// Handle to the background load of the gameplay scene. It stays null until Load_next_Scene
    /// runs half a second after Start, so Play and the loading-bar branch of Update both need that
    /// call to have happened first.
    /// </summary>
    AsyncOperation async1;
    public AudioClip Click;

    void Awake() {
        // Screen.sleepTimeout is a global Unity setting, so the device screen is kept awake from
        // here on, not only while this menu is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start() {
        // Restores the index saved by Play, or 0 on first launch. Only this model is switched on
        // here; the others keep the active state they have in the scene.
        vehicle_no = PlayerPrefs.GetInt("PlayerNo", 0);
        Player[vehicle_no].SetActive(true);
       
        loading_Bar.SetActive(false);
        // Puts time back to normal speed, so the menu's Invoke timers and UI run even if time was
        // paused or slowed before this scene loaded.
        Time.timeScale = 1;
        PlayerPrefs.SetString(vehicle_no.ToString(), "Locked");
        // Cash defaults to 100 when the key has never been written, the same default that
        // Purchase_vehical uses when checking and deducting.
        cash_text.text = "Cash: " + PlayerPrefs.GetInt("Cash", 100);
        not_enough_cash.SetActive(false);
        // Sets the lock button, play button and price label for the restored vehicle.
        Vehicle_locking_Status();
        cash_text.text = "Cash: " + PlayerPrefs.GetInt("Cash", 100);
        Main_menupanel.SetActive(true);
        // Applies the saved sound setting to the global listener and the on/off icons; as a side
        // effect this also plays the click sound once.
        Sound();
        ins_text.SetActive(false);
        // Scene loading starts 0.5 seconds after Start. The Loading_Start overlay enabled below is
        // hidden at the 6-second mark by StartLaodingOff.
        Invoke("Load_next_Scene", 0.5f);
        Invoke("StartLaodingOff", 6f);
        Loading_Start.SetActive(true);
        // The banner request goes through AdmobManager's static instance, which must already exist
        // when this Start runs.
        AdmobManager.instance.RequestBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.TopLeft);
    }

    void StartLaodingOff() {
        Loading_Start.SetActive(false);
    }
    /// <summary>
    /// Begins loading the scene named GamePlay in the background. With allowSceneActivation false,
    /// Unity loads it up to a progress of 0.9 and then waits; the switch to that scene happens only
    /// after Play sets the flag to true.
    /// </summary>
    void Load_next_Scene() {
        async1 = SceneManager.LoadSceneAsync("GamePlay");
        async1.allowSceneActivation = false;
    }

    void Update() {
        // The bar is shown only after Play, by which time async1 is set. Progress 0.9 becomes 90
        // and is shown as "90%", while 0.05 becomes "05%" because of the two-digit format.
        if (loading_Bar.activeInHierarchy) {
            fillingBar.fillAmount = async1.progress;
            fillingBar2.fillAmount = fillingBar.fillAmount;
            FillPercent.text = (async1.progress * 100).ToString("00") + "%";
        }
        // Escape is ignored while loading. On the vehicle panel it returns to the main menu;
        // anywhere else it toggles the quit panel through Quit.
        if (Input.GetKeyDown(KeyCode.Escape)&&!loading_Bar.activeInHierarchy) {
            if (vehicle_selection_panel.activeInHierarchy) {
                VehicleSelec_to_MainMenu();
            }
            else {
                Quit();
            }

            
        }


    }

    /// <summary>
    /// Swaps from the main menu to vehicle selection. The banner reset is skipped when no
    /// IAS_Manager instance exists.
    /// </summary>
    public void MainMenu_to_VehicleSelec() {
        Main_menupanel.SetActive(false);
        vehicle_selection_panel.SetActive(true);
        if (IAS_Manager.Instance) {
            IAS_Manager.Instance.ResetMainBanners();
        }

    }
    /// <summary>
    /// Reverse of MainMenu_to_VehicleSelec; it is also called by Escape from Update.
    /// </summary>
    public void VehicleSelec_to_MainMenu() {
        Main_menupanel.SetActive(true);
        vehicle_selection_panel.SetActive(false);
        if (IAS_Manager.Instance) {
            IAS_Manager.Instance.ResetMainBanners();
        }

    }


    /// <summary>
    /// Steps to the next vehicle, wrapping from the last index back to 0; with 15 models, index 14
    /// goes to 0. The lock state is then refreshed for the new index.
    /// </summary>
    public void Next() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        Player [vehicle_no].SetActive(false);
        if (vehicle_no < Player.Length - 1) {
            vehicle_no++;
        }
        else {
            vehicle_no = 0;
        }
        Player [vehicle_no].SetActive(true);
        Vehicle_locking_Status();
    }

    /// <summary>
    /// Mirror of Next: index 0 wraps to Player.Length - 1, so 14 when there are 15 models.
    /// </summary>
    public void Previous() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        Player [vehicle_no].SetActive(false);
        if (vehicle_no > 0) {
            vehicle_no--;
        }
        else {
            vehicle_no = Player.Length - 1;
        }
        Player [vehicle_no].SetActive(true);
        Vehicle_locking_Status();
    }
    /// <summary>
    /// Saves the chosen index so the next Start restores it. It swaps the vehicle panel for the
    /// loading bar that Update fills and starts the animated hint text. Setting
    /// allowSceneActivation lets the preloaded GamePlay scene replace this one once loading
    /// finishes; this needs Load_next_Scene to have run.
    /// </summary>
    public void Play() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        PlayerPrefs.SetInt("PlayerNo",vehicle_no);
        vehicle_selection_panel.SetActive(false);
        loading_Bar.SetActive(true);
        ins_text.SetActive(true);
        ins_text.GetComponent<TextFx.TextFxUGUI>().SetText("Check minimap to find the missions and win cash to buy new vehicles.");
        ins_text.GetComponent<TextFx.TextFxUGUI>().AnimationManager.PlayAnimation(0f, 0);
        async1.allowSceneActivation = true ;
    }
    
    /// <summary>
    /// Shows either the lock button with a price or the play button for vehicle_no. Index 0 is
    /// always playable. Index n from 1 to 14 is playable once PlayerPrefs key buyCar(n+1) equals 1,
    /// so index 1 reads buyCar2. The prices here only set the label; Purchase_vehical keeps its own
    /// copy of each price and key, and the two must be changed together.
    /// </summary>
    void Vehicle_locking_Status() {
        // Hiding the lock first means an index without a case, such as 15 or above, shows no lock
        // and leaves the play button as it was.
        lock_btn.SetActive(false);
        switch (vehicle_no) {
            case 0:
            lock_btn.SetActive(false);
            play_btn.SetActive(true);
            break;
            case 1:
            if (PlayerPrefs.GetInt("buyCar2", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 500";
                play_btn.SetActive(false);
            }
            break;
            case 2:
            if (PlayerPrefs.GetInt("buyCar3", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 1000";
                play_btn.SetActive(false);
            }
            break;
            case 3:
            if (PlayerPrefs.GetInt("buyCar4", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 1250";
                play_btn.SetActive(false);
            }
            break;
            case 4:
            if (PlayerPrefs.GetInt("buyCar5", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 1500";
                play_btn.SetActive(false);
            }
            break;
            case 5:
            if (PlayerPrefs.GetInt("buyCar6", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 2000";
                play_btn.SetActive(false);
            }
            break;
            case 6:
            if (PlayerPrefs.GetInt("buyCar7", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 2250";
                play_btn.SetActive(false);
            }
            break;
            case 7:
            if (PlayerPrefs.GetInt("buyCar8", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 2500";
                play_btn.SetActive(false);
            }
            break;
            case 8:
            if (PlayerPrefs.GetInt("buyCar9", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 2750";
                play_btn.SetActive(false);
            }
            break;
            case 9:
            if (PlayerPrefs.GetInt("buyCar10", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 3000";
                play_btn.SetActive(false);
            }
            break;
            case 10:
            if (PlayerPrefs.GetInt("buyCar11", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 3250";
                play_btn.SetActive(false);
            }
            break;
            case 11:
            if (PlayerPrefs.GetInt("buyCar12", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 3500";
                play_btn.SetActive(false);
            }
            break;
            case 12:
            if (PlayerPrefs.GetInt("buyCar13", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 3750";
                play_btn.SetActive(false);
            }
            break;
            case 13:
            if (PlayerPrefs.GetInt("buyCar14", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 4000";
                play_btn.SetActive(false);
            }
            break;
            case 14:
            if (PlayerPrefs.GetInt("buyCar15", 0) == 1) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
            }
            else {
                lock_btn.SetActive(true);
                Price_text.text = "Price: 4500";
                play_btn.SetActive(false);
            }
            break;
            default:
            break;
        }
    }

    /// <summary>
    /// Buys the vehicle at vehicle_no if saved cash, defaulting to 100, covers its price. A
    /// purchase writes 1 to buyCar(n+1) and subtracts the price. With cash 1200, index 2 (price
    /// 1000) is unlocked and leaves 200, while index 3 (price 1250) shows the not-enough-cash
    /// warning, which warning_off hides one second later. Index 0 and indices without a case change
    /// nothing, but the cash label below is refreshed in every case.
    /// </summary>
    public void Purchase_vehical() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        switch (vehicle_no) {
            case 1:
            if (PlayerPrefs.GetInt("Cash", 100) >= 500) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar2",1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 500);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 2:
            if (PlayerPrefs.GetInt("Cash", 100) >= 1000) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar3", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 1000);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 3:
            if (PlayerPrefs.GetInt("Cash", 100) >= 1250) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar4", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 1250);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 4:
            if (PlayerPrefs.GetInt("Cash", 100) >= 1500) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar5", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 1500);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 5:
            if (PlayerPrefs.GetInt("Cash", 100) >= 2000) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar6", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 2000);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 6:
            if (PlayerPrefs.GetInt("Cash", 100) >= 2250) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar7", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 2250);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 7:
            if (PlayerPrefs.GetInt("Cash", 100) >= 2500) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar8", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 2500);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 8:
            if (PlayerPrefs.GetInt("Cash", 100) >= 2750) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar9", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 2750);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 9:
            if (PlayerPrefs.GetInt("Cash", 100) >= 3000) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar10", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 3000);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 10:
            if (PlayerPrefs.GetInt("Cash", 100) >= 3250) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar11", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 3250);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 11:
            if (PlayerPrefs.GetInt("Cash", 100) >= 3500) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar12", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 3500);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 12:
            if (PlayerPrefs.GetInt("Cash", 100) >= 3750) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar13", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 3750);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 13:
            if (PlayerPrefs.GetInt("Cash", 100) >= 4000) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar14", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 4000);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            case 14:
            if (PlayerPrefs.GetInt("Cash", 100) >= 4500) {
                lock_btn.SetActive(false);
                play_btn.SetActive(true);
                PlayerPrefs.SetInt("buyCar15", 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 100) - 4500);
            }
            else {
                not_enough_cash.SetActive(true);
                Invoke("warning_off", 1);
            }
            break;
            default:
            break;
        }
        cash_text.text = "Cash: " + PlayerPrefs.GetInt("Cash", 100);
    }
  
    /// <summary>
    /// Hides the warning; Purchase_vehical schedules this through Invoke one second after showing
    /// it.
    /// </summary>
    void warning_off() {
        not_enough_cash.SetActive(false);
    }
    /// <summary>
    /// Opens the quit panel if hidden and closes it if shown; also reached from the Escape key in
    /// Update.
    /// </summary>
    public void Quit() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        if (Quit_Panel.activeInHierarchy) {
            Quit_Panel.SetActive(false);
        }
        else {
            Quit_Panel.SetActive(true);
        }
    }
    public void Quit_Yes() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
         Application.Quit();
    }
    /// <summary>
    /// Closes the quit panel, stores 2 under the Stop Popup key and opens the game's store page.
    /// </summary>
    public void RateUs() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        Quit_Panel.SetActive(false);
        PlayerPrefs.SetInt("Stop Popup", 2);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.drivinggame");
    }

    /// <summary>
    /// Flips AudioVolume between 0 and 1. A missing key counts as 1, so sound starts on, and Sound
    /// then applies the new value.
    /// </summary>
    public void Sound_Change() {
        if (PlayerPrefs.GetInt("AudioVolume", 1) == 0) {
           PlayerPrefs.SetInt("AudioVolume", 1);
        }
        else {
            PlayerPrefs.SetInt("AudioVolume", 0);
        }
        Sound();
    }
    
    /// <summary>
    /// AudioListener.volume is global, so 0 mutes every audio source in the game, not just the
    /// menu. The click is started before the volume changes, and the on and off icons are always
    /// set opposite each other.
    /// </summary>
    void Sound() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        if (PlayerPrefs.GetInt("AudioVolume",1) == 0) {
            AudioListener.volume = 0;
            Sound_on.SetActive(false);
            Sound_off.SetActive(true);
        }
        else {
            AudioListener.volume = 1;
            Sound_on.SetActive(true);
            Sound_off.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click and opens the developer's store listing.
    /// </summary>
    public void More_Games() {
        Camera_obj.GetComponent<AudioSource>().PlayOneShot(Click, 1);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
}
