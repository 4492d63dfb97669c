/*
 * Runs the in-game HUD and mission flow for the driving scene. Awake spawns the saved car near the
 * last mission's start marker, and Start resets panels, audio and render quality from PlayerPrefs.
 * A mission runs in this order: Mission_Assign_panel shows the briefing, Go opens the mission
 * environment and sets mission_continue, and then Mission_Completed_Fn or Mission_Failed_Fn closes
 * it. Continue or Restart_Mission returns to free driving. Stars, cash, the resume mission and
 * rate-us counters are stored in PlayerPrefs, and the static flags can be read by other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TextFx;
using UnityStandardAssets.Cameras;
using GoogleMobileAds.Api;

/// <summary>
/// Expects M_Assign_obj, mission_environment and Mission_description_string to be indexed by
/// mission number 0–19, and M_Assign_obj to have at least as many entries as Dist.
/// </summary>
public class canvas_handler : MonoBehaviour {

	private GameObject Player, MainCamera;

	public GameObject[] Player_to_creat;
	public Transform position_to_creat;

	public GameObject[] mission_environment;
	public GameObject mission_Assign_panel;
	public GameObject Rate_us_popup_panel;
	public GameObject FuelEndPanel;
	int mission_no;


	public GameObject GamePlay,M_complete_Panel,M_failed_Panel,Pause_Panel,M_AssignObj_Parent,blackScreen;
	public GameObject Arrow;
	public GameObject minimap,Car_customize_btn,Quit_Panel,loading_advert_panel;
	public GameObject respawn_for_pausebtn;
	/// <summary>
	/// Scratch distances used by ChangePos, one per mission start marker.
	/// </summary>
	private float[] Dist = new float[20];
	/// <summary>
	/// Static fields keep their values across scene loads, so Start clears them each time the scene
	/// opens.
	/// </summary>
	public static bool Mission_Completed_bool,Mission_failed_bool,mission_continue;
	public GameObject[] stars,stars_MAssign,M_Assign_obj;
	public AudioClip MC_sound,MF_sound,MAssign_sound,btn_click;
	public Text speed_text,mission_no_text,Mission_des_text,cash_on_MC,camera_status;
	public string[] Mission_description_string;
	GameObject respawningPoint;
	void Awake(){
		// The spawn point is 1 unit up and 10 units back on z from the resume mission's marker;
		// the car is then turned to face the marker.
		position_to_creat.position = M_Assign_obj [PlayerPrefs.GetInt ("LastMissionplayed", 0)].transform.position+new Vector3(0f,1f,-10f);
		Player = Instantiate (Player_to_creat [PlayerPrefs.GetInt ("PlayerNo",0)], position_to_creat.position, Quaternion.identity);
		Player.transform.LookAt (M_Assign_obj [PlayerPrefs.GetInt ("LastMissionplayed", 0)].transform.position);
		// Pause and Quit set the time scale to 0, so it is restored here in case a scene was
		// loaded while paused.
		Time.timeScale = 1.0f;
		AdmobManager.instance.DestroyBannerAd ();

	}

	// Use this for initialization
	void Start () {
		MainCamera=FindObjectOfType<RCC_Camera>().gameObject;
		M_complete_Panel.SetActive (false);
		M_failed_Panel.SetActive (false);
		Mission_Completed_bool = false;
		Mission_failed_bool = false;
		mission_continue = false;
		GamePlay.SetActive (true);
		respawn_for_pausebtn.SetActive (true);
		Sound ();
		Quality ();
		close_Rate_us_popup ();
		AdmobManager.instance.RequestInterstitial (false);
	}

	void Update(){
		// Escape closes the pause menu if it is open; otherwise it opens the quit dialog, but only
		// when no ad, result, briefing or fuel panel is showing.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Pause_Panel.activeInHierarchy) {
				Pause_Resume ();
			} else if (!loading_advert_panel.activeInHierarchy &&!M_failed_Panel.activeInHierarchy && !M_complete_Panel.activeInHierarchy && !mission_Assign_panel.activeInHierarchy && !FuelEndPanel.activeInHierarchy) {
				Quit ();
			}
		}
		// The format "00" pads to at least two digits, so a speed of 7 shows as "07".
		speed_text.text = Player.GetComponent<RCC_CarControllerV3> ().speed.ToString("00");

	}

	public void ResetCar(){
		Player.GetComponent<RCC_CarControllerV3> ().reset_car ();
	}
	public void Back_to_Garage(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		SceneManager.LoadScene ("Garage");
	}

	/// <summary>
	/// Returns early unless a mission is running, so repeated fail triggers count only once. The
	/// failed mission is saved as the one to resume.
	/// </summary>
	public void Mission_Failed_Fn(){
		if (!mission_continue) {
			return;
		}
		if (AdmobManager.instance.IsinterstitialReady ()) {
			show_admob ();
		}
		M_failed_Panel.SetActive (true);
		GamePlay.SetActive (false);
		Mission_failed_bool = true;
		M_AssignObj_Parent.SetActive (true);
		DeactiveArrow ();
		mission_continue = false;
		PlayerPrefs.SetInt ("LastMissionplayed", mission_no);
	}

	/// <summary>
	/// stars is expected to be 1–3; each star is worth 100 cash. For example, 2 stars adds 200 to a
	/// balance that starts at 100 by default.
	/// </summary>
	public void Mission_Completed_Fn(int stars){
		if (!mission_continue) {
			return;
		}
		if (AdmobManager.instance.IsinterstitialReady ()) {
			show_admob ();
		}
		M_complete_Panel.SetActive (true);
		GamePlay.SetActive (false);
		Mission_Completed_bool = true;
		Stars_on_Complete_Mission (stars);
		M_AssignObj_Parent.SetActive (true);
		DeactiveArrow ();
		mission_continue = false;
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 100) + (stars * 100));
		cash_on_MC.text = "You won " + (stars * 100).ToString ();
		// The resume mission moves on to the next one and wraps from the last (19) back to 0.
		if (mission_no != 19) {
			PlayerPrefs.SetInt ("LastMissionplayed", (mission_no + 1));
		} else {
			PlayerPrefs.SetInt ("LastMissionplayed", 0);
		}
		// "Stop Popup" is 0 until the player declines (it becomes 1) or rates (it becomes 2).
		// After one decline, finishing the last mission jumps straight to the second page of the
		// popup with one of its children hidden.
		if (PlayerPrefs.GetInt ("Stop Popup", 0) == 0) {
			Rate_us_popup ();
		}else if(PlayerPrefs.GetInt ("Stop Popup", 0) == 1 && mission_no == 19){
			Rate_us_popup_panel.transform.GetChild (1).GetChild (1).gameObject.SetActive (false);
			Rate_us_popup_yes();
		}
	}
	/// <summary>
	/// "Game Won" counts up from 0 to 4 on each completion. The completion that finds it at 4 shows
	/// the popup and resets it, so the popup appears on every fifth completion.
	/// </summary>
	void Rate_us_popup(){
		if (PlayerPrefs.GetInt ("Game Won", 0) == 4) {
			Rate_us_popup_panel.SetActive (true);
			Rate_us_popup_panel.transform.GetChild (0).gameObject.SetActive (true);
			Rate_us_popup_panel.transform.GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Game Won", 0);
		} else if (PlayerPrefs.GetInt ("Game Won", 0) < 4) {
			PlayerPrefs.SetInt ("Game Won", PlayerPrefs.GetInt ("Game Won", 0) + 1);
		}
	}
	public void Rate_us_popup_yes(){
		Rate_us_popup_panel.SetActive (true);
		Rate_us_popup_panel.transform.GetChild (0).gameObject.SetActive (false);
		Rate_us_popup_panel.transform.GetChild (1).gameObject.SetActive (true);
	}
	public void close_Rate_us_popup(){
		Rate_us_popup_panel.SetActive (false);
	}
	public void Rate_us_popup_NoThanks(){
		PlayerPrefs.SetInt ("Stop Popup", PlayerPrefs.GetInt ("Stop Popup", 0)+1);
		close_Rate_us_popup ();
	}
	void Mission_Environment_Active(){
		mission_environment [mission_no].SetActive (true);
		// Missions 5 and 8 run without the guide arrow.
		if (mission_no != 5 && mission_no != 8) {
			activeArrow ();
		}
	}

	/// <summary>
	/// Hides the Go button and brings it back after 7 seconds through Go_btn_on. Gameplay UI,
	/// minimap and the customize button are hidden while the briefing and a medium-rectangle banner
	/// are shown.
	/// </summary>
	public void Mission_Assign_panel(int i){
		mission_Assign_panel.transform.GetChild (0).GetChild (1).gameObject.SetActive (false);
		mission_Assign_panel.SetActive (true);
		Mission_description (i);
		mission_no = i;
		GamePlay.SetActive (false);
		MinimapHide ();
		Car_customize_btn.SetActive (false);
		Invoke ("Go_btn_on", 7f);
		AdmobManager.instance.RequestBanner (AdSize.MediumRectangle, AdPosition.TopLeft);
	}
	void Go_btn_on(){
		mission_Assign_panel.transform.GetChild (0).GetChild (1).gameObject.SetActive (true);
		// The mission only becomes the saved resume point once the Go button has appeared.
		PlayerPrefs.SetInt ("LastMissionplayed", mission_no);
	}
	public void Go(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		M_AssignObj_Parent.SetActive (false);
		Mission_Environment_Active ();
		GamePlay.SetActive (true);
		Player.GetComponent<RCC_CarControllerV3> ().StartEngine ();
		if (mission_Assign_panel.activeInHierarchy) {
			mission_Assign_panel.SetActive (false);
		}
		// Setting this flag is what allows Mission_Completed_Fn and Mission_Failed_Fn to act.
		mission_continue = true;
		respawn_for_pausebtn.SetActive (false);
		AdmobManager.instance.DestroyBannerAd ();
		if (IAS_Manager.Instance) {
			IAS_Manager.Instance.ResetMainBanners ();
		}
	}
	public void Abort(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		mission_Assign_panel.SetActive (false);
		GamePlay.SetActive (true);
		Player.GetComponent<RCC_CarControllerV3> ().StartEngine ();
		MinimapShow ();
		Car_customize_btn.SetActive (true);
		AdmobManager.instance.DestroyBannerAd ();
		// Cancels the pending Go_btn_on call so the button does not come back and the aborted
		// mission is not saved as the resume point.
		CancelInvoke ("Go_btn_on");
		if (IAS_Manager.Instance) {
			IAS_Manager.Instance.ResetMainBanners ();
		}
	}
	/// <summary>
	/// Closes whichever result panel is open and hides the finished mission's environment. It also
	/// puts the HUD, camera, engine and static flags back to free-driving state.
	/// </summary>
	public void Continue(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		mission_environment [mission_no].SetActive (false);
		if (M_failed_Panel.activeInHierarchy) {
			M_failed_Panel.SetActive (false);
		} else if (M_complete_Panel.activeInHierarchy) {
			M_complete_Panel.SetActive (false);
		}
		MainCamera.GetComponent<RCC_Camera>().enabled = true;
		GamePlay.SetActive (true);
		Player.GetComponent<RCC_CarControllerV3> ().StartEngine ();
		Mission_Completed_bool = false;
		Mission_failed_bool = false;
		MinimapShow ();
		Car_customize_btn.SetActive (true);
		if (IAS_Manager.Instance) {
			IAS_Manager.Instance.ResetMainBanners ();
		}
		respawn_for_pausebtn.SetActive (true);
	}
	/// <summary>
	/// Shows the one star object that matches the count and records it through Star_Got. Values
	/// other than 1–3 change nothing.
	/// </summary>
	void Stars_on_Complete_Mission(int i){
		if (i == 1) {
			stars [0].SetActive (true);
			stars [1].SetActive (false);
			stars [2].SetActive (false);
			Star_Got (1);
		} else if (i == 2) {
			stars [0].SetActive (false);
			stars [1].SetActive (true);
			stars [2].SetActive (false);
			Star_Got (2);
		} else if (i == 3) {
			stars [0].SetActive (false);
			stars [1].SetActive (false);
			stars [2].SetActive (true);
			Star_Got (3);
		}
	}
	public void Mission_complete_sound(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot (MC_sound, 1f);
	}
	public void Mission_Failed_sound(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(MF_sound, 1f);
	}
	public void Mission_Assign_sound(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(MAssign_sound, 1f);
	}
	/// <summary>
	/// Continue clears the result state first. Behind a black screen the car is moved to the
	/// mission's start marker after 1.5 s, and the screen clears 1 s after that.
	/// </summary>
	public void Restart_Mission(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		Continue ();
		blackScreen.SetActive (true);
		MinimapShow ();
		Car_customize_btn.SetActive (true);
		Invoke ("respawn_for_restart", 1.5f);
		respawn_for_pausebtn.SetActive (true);
	}
	void respawn_for_restart(){
		// Uses the same 10 units back on z as Awake, but without the 1-unit lift.
		Player.transform.position = M_Assign_obj [mission_no].transform.position + new Vector3 (0f, 0f, -10f);
		Player.transform.LookAt (M_Assign_obj [mission_no].transform.position);
		Invoke ("Black_screen_off", 1f);
	}
	void Black_screen_off(){
		blackScreen.SetActive (false);
	}

	public void activeArrow(){
		Arrow.SetActive (true);
	}
	public void DeactiveArrow(){
		Arrow.SetActive (false);
	}
	public void Find_Arrow_target(){
		Arrow.GetComponent<LookatTarget> ().FindAndTargetPlayer ();
	}
	/// <summary>
	/// Toggles pause. Pausing sets the time scale to 0 and mutes the AudioListener. Resuming calls
	/// Sound so the volume follows the saved setting, and shows the minimap only outside a mission.
	/// </summary>
	public void Pause_Resume(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		if (Pause_Panel.activeInHierarchy) {
			Time.timeScale = 1f;
			Pause_Panel.SetActive (false);
			GamePlay.SetActive (true);
			Sound ();
			if (!mission_continue) {
				MinimapShow ();
			}
		} else {
			Time.timeScale = 0f;
			Pause_Panel.SetActive (true);
			GamePlay.SetActive (false);
			MinimapHide ();
			AudioListener.volume = 0f;
		}
	}
	public void respawn_for_FallingInWater(){
		Player.transform.position = M_Assign_obj [mission_no].transform.position + new Vector3 (0f, 0f, -10f);
		Player.transform.LookAt (M_Assign_obj [mission_no].transform.position);
	}
	public void respawn_for_Pause(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		blackScreen.SetActive (true);
		// Invoke counts scaled time, so ChangePos can only fire once Pause_Resume has set the time
		// scale back from 0. When called while paused, that call resumes the game.
		Invoke ("ChangePos", 1.5f);
		Pause_Resume ();
		Player.GetComponent<RCC_CarControllerV3> ().KillEngine ();
	}

	void ChangePos(){
		// Finds the nearest start marker. Iteration 0 seeds Dist[0] with the distance to marker 0,
		// and each later marker that is no farther replaces it. Because of <=, ties go to the
		// higher index.
		for (int i = 0; i < Dist.Length; i++) {
			Dist [i] = Vector3.Distance (Player.transform.position, M_Assign_obj [i].transform.position);
			if (Dist [i] <= Dist [0]) {
				Dist [0] = Dist [i];
				respawningPoint = M_Assign_obj [i];
			}
		}
		Player.transform.position = respawningPoint.transform.position+ new Vector3 (0f, 0f, -10f);
		Player.transform.LookAt (respawningPoint.transform.position);
		Invoke ("Black_screen_off", 1f);
		Player.GetComponent<RCC_CarControllerV3> ().StartEngine ();
	}

	public void MinimapShow(){
		minimap.SetActive (true);
	}
	public void MinimapHide(){
		minimap.SetActive (false);
	}
	void Mission_description(int i){
		Mission_des_text.GetComponent<TextFxUGUI> ().SetText (Mission_description_string [i]);
		Mission_des_text.GetComponent<TextFxUGUI> ().AnimationManager.PlayAnimation (0f,0);
		// Missions are shown 1-based, so index 0 is displayed as "1".
		mission_no_text.text = (i + 1).ToString ();
	}

	/// <summary>
	/// Toggles the quit dialog and freezes time while it is open. The click sound plays in both
	/// directions.
	/// </summary>
	public void Quit(){
		if (Quit_Panel.activeInHierarchy) {
			Quit_Panel.SetActive (false);
			Time.timeScale = 1f;
			if (!mission_continue) {
				MinimapShow ();
			}
		} else {
			Quit_Panel.SetActive (true);
			MinimapHide ();
			Time.timeScale = 0f;
		}
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
	}
	public void Quit_Yes(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		Application.Quit ();
	}

	public void RateUs(){
		MainCamera.GetComponent<AudioSource> ().PlayOneShot(btn_click, 1f);
		if(Rate_us_popup_panel.activeSelf){
			Rate_us_popup_panel.SetActive (false);
		}
		// Sets "Stop Popup" to 2, which neither branch in Mission_Completed_Fn handles, so the
		// popup stops appearing.
		PlayerPrefs.SetInt ("Stop Popup", 2);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ZenvaTia.CrimeCarsoffroadDrivingZone");
	}
	/// <summary>
	/// Shows a loading panel, shows the interstitial after 2 s, hides the panel 1 s later, and
	/// requests the next ad after 3 more seconds. These waits use scaled time.
	/// </summary>
	void show_admob(){
		StartCoroutine (wait_advert ());
	}
	IEnumerator wait_advert(){
		MinimapHide ();
		loading_advert_panel.SetActive (true);
		yield return new WaitForSeconds (2f);
		AdmobManager.instance.ShowInterstitial ();
		yield return new WaitForSeconds (1f);
		loading_advert_panel.SetActive (false);
		yield return new WaitForSeconds (3f);
		AdmobManager.instance.RequestInterstitial (false);
	}
	public void Sound(){
		// An "AudioVolume" of 0 mutes all sound; any other value, including the default 1, plays
		// at full volume.
		if (PlayerPrefs.GetInt ("AudioVolume", 1) == 0) {
			AudioListener.volume = 0f;
		} else {
			AudioListener.volume = 1f;
		}
	}
	/// <summary>
	/// Any stored value other than "Low" flips to "Low", so the toggle always ends in one of the
	/// two known values.
	/// </summary>
	public void Check_Camera(){
		if (PlayerPrefs.GetString ("Quality", "High") == "Low") {
			PlayerPrefs.SetString ("Quality", "High");
		} else {
			PlayerPrefs.SetString ("Quality", "Low");
		}
		Quality ();
	}
	void Quality(){
		// "Low" uses forward rendering and "High" uses deferred lighting, both on the Camera two
		// levels under the camera root's first child. Any other stored value leaves the camera as
		// it is.
		if (PlayerPrefs.GetString ("Quality", "High") == "Low") {
			MainCamera.transform.GetChild (0).GetChild (0).GetComponent <Camera> ().renderingPath = RenderingPath.Forward;
			camera_status.text = "Low";
			camera_status.color = Color.green;
		} else if (PlayerPrefs.GetString ("Quality", "High") == "High") {
			MainCamera.transform.GetChild (0).GetChild (0).GetComponent <Camera> ().renderingPath = RenderingPath.DeferredLighting;
			camera_status.text = "High";
			camera_status.color = Color.red;
		}
	}
	/// <summary>
	/// Keeps the best star count per mission under keys "StarM1" to "StarM20", where the key number
	/// is mission_no + 1. A stored 4, which is also the default, means no record yet and is always
	/// replaced. Otherwise the value is written only when i is higher.
	/// </summary>
	void Star_Got(int i){
		if (mission_no == 0) {
			if (PlayerPrefs.GetInt ("StarM1", 4) < i || PlayerPrefs.GetInt ("StarM1", 4)==4) {
				PlayerPrefs.SetInt ("StarM1", i);
			}
		} else if (mission_no == 1) {
			if (PlayerPrefs.GetInt ("StarM2", 4) < i || PlayerPrefs.GetInt ("StarM2", 4)==4) {
				PlayerPrefs.SetInt ("StarM2", i);
			}
		} else if (mission_no == 2) {
			if (PlayerPrefs.GetInt ("StarM3", 4) < i || PlayerPrefs.GetInt ("StarM3", 4)==4) {
				PlayerPrefs.SetInt ("StarM3", i);
			}
		} else if (mission_no == 3) {
			if (PlayerPrefs.GetInt ("StarM4", 4) < i || PlayerPrefs.GetInt ("StarM4", 4)==4) {
				PlayerPrefs.SetInt ("StarM4", i);
			}
		} else if (mission_no == 4) {
			if (PlayerPrefs.GetInt ("StarM5", 4) < i || PlayerPrefs.GetInt ("StarM5", 4)==4) {
				PlayerPrefs.SetInt ("StarM5", i);
			}
		} else if (mission_no == 5) {
			if (PlayerPrefs.GetInt ("StarM6", 4) < i || PlayerPrefs.GetInt ("StarM6", 4)==4) {
				PlayerPrefs.SetInt ("StarM6", i);
			}
		} else if (mission_no == 6) {
			if (PlayerPrefs.GetInt ("StarM7", 4) < i || PlayerPrefs.GetInt ("StarM7", 4)==4) {
				PlayerPrefs.SetInt ("StarM7", i);
			}
		} else if (mission_no == 7) {
			if (PlayerPrefs.GetInt ("StarM8", 4) < i || PlayerPrefs.GetInt ("StarM8", 4)==4) {
				PlayerPrefs.SetInt ("StarM8", i);
			}
		} else if (mission_no == 8) {
			if (PlayerPrefs.GetInt ("StarM9", 4) < i || PlayerPrefs.GetInt ("StarM9", 4)==4) {
				PlayerPrefs.SetInt ("StarM9", i);
			}
		} else if (mission_no == 9) {
			if (PlayerPrefs.GetInt ("StarM10", 4) < i || PlayerPrefs.GetInt ("StarM10", 4)==4) {
				PlayerPrefs.SetInt ("StarM10", i);
			}
		} else if (mission_no == 10) {
			if (PlayerPrefs.GetInt ("StarM11", 4) < i || PlayerPrefs.GetInt ("StarM11", 4)==4) {
				PlayerPrefs.SetInt ("StarM11", i);
			}
		} else if (mission_no == 11) {
			if (PlayerPrefs.GetInt ("StarM12", 4) < i || PlayerPrefs.GetInt ("StarM12", 4)==4) {
				PlayerPrefs.SetInt ("StarM12", i);
			}
		} else if (mission_no == 12) {
			if (PlayerPrefs.GetInt ("StarM13", 4) < i || PlayerPrefs.GetInt ("StarM13", 4)==4) {
				PlayerPrefs.SetInt ("StarM13", i);
			}
		} else if (mission_no == 13) {
			if (PlayerPrefs.GetInt ("StarM14", 4) < i || PlayerPrefs.GetInt ("StarM14", 4)==4) {
				PlayerPrefs.SetInt ("StarM14", i);
			}
		} else if (mission_no == 14) {
			if (PlayerPrefs.GetInt ("StarM15", 4) < i || PlayerPrefs.GetInt ("StarM15", 4)==4) {
				PlayerPrefs.SetInt ("StarM15", i);
			}
		} else if (mission_no == 15) {
			if (PlayerPrefs.GetInt ("StarM16", 4) < i || PlayerPrefs.GetInt ("StarM16", 4)==4) {
				PlayerPrefs.SetInt ("StarM16", i);
			}
		} else if (mission_no == 16) {
			if (PlayerPrefs.GetInt ("StarM17", 4) < i || PlayerPrefs.GetInt ("StarM17", 4)==4) {
				PlayerPrefs.SetInt ("StarM17", i);
			}
		} else if (mission_no == 17) {
			if (PlayerPrefs.GetInt ("StarM18", 4) < i || PlayerPrefs.GetInt ("StarM18", 4)==4) {
				PlayerPrefs.SetInt ("StarM18", i);
			}
		} else if (mission_no == 18) {
			if (PlayerPrefs.GetInt ("StarM19", 4) < i || PlayerPrefs.GetInt ("StarM19", 4)==4) {
				PlayerPrefs.SetInt ("StarM19", i);
			}
		} else if (mission_no == 19) {
			if (PlayerPrefs.GetInt ("StarM20", 4) < i || PlayerPrefs.GetInt ("StarM20", 4)==4) {
				PlayerPrefs.SetInt ("StarM20", i);
			}
		}
	}
	/// <summary>
	/// Any value other than 1–3 hides all three stars, including the "no record" value 4 written by
	/// Star_Got.
	/// </summary>
	public void Stars_on_Massign(int i){
		if (i == 1) {
			stars_MAssign [0].SetActive (true);
			stars_MAssign [1].SetActive (false);
			stars_MAssign [2].SetActive (false);
		} else if (i == 2) {
			stars_MAssign [0].SetActive (false);
			stars_MAssign [1].SetActive (true);
			stars_MAssign [2].SetActive (false);
		} else if (i == 3) {
			stars_MAssign [0].SetActive (false);
			stars_MAssign [1].SetActive (false);
			stars_MAssign [2].SetActive (true);
		}else{
			stars_MAssign [0].SetActive (false);
			stars_MAssign [1].SetActive (false);
			stars_MAssign [2].SetActive (false);
		}
	}
}
