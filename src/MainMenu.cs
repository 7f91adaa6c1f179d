using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Confirm-to-quit panel, shown by the exit button or by Escape and hidden by the no button.
	/// </summary>
	[SerializeField] GameObject panel;
	public Button btnStart;
	public Button btnSettings;
	public Button btnExit;
	public Button btnYes;
	public Button btnNo;
	public Button btnCopyrights;
	public Button btnKesfet;
	public Button btnCopyrightsPanelBack;
	public Text txtExit;
	public AudioSource btnClick;
	public GameObject copyrightsPanel;

	public Text txtTelif;
	public Text txtYayinTarihi;
	public Text txtVersiyon;
	public Text txtDigerOyunlar;
	public Text txtDigerTelif;

	private int levelNo;

	void Awake(){
		// -1 marks that no choice has been saved yet. The detected language is then stored as 0
		// for Turkish and 1 for anything else, so later scenes that read LangStatus find a value.
		int langStatus = PlayerPrefs.GetInt ("LangStatus", -1);
		if (langStatus == -1) {
			if (Application.systemLanguage == SystemLanguage.Turkish) {
				// Turkish
				PlayerPrefs.SetInt ("LangStatus", 0);
				XMLStringsReader.LoadLocalization ("default");
			} else {
				// English
				PlayerPrefs.SetInt ("LangStatus", 1);
				XMLStringsReader.LoadLocalization ("en");
			}
		} else {
			if (langStatus == 0) {
				// Turkish
				XMLStringsReader.LoadLocalization ("default");
			}

			if (langStatus == 1) {
				// English
				XMLStringsReader.LoadLocalization ("en");
			}
		}

		btnStart.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_start");
		btnSettings.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_settings");
		btnExit.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_exit");
		btnYes.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_yes");
		btnNo.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_no");
		txtExit.text = XMLStringsReader.GetString ("txt_exit");
		btnKesfet.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_kesfet");
		// Every "lt" substring in the fetched text is replaced by "<" before it is shown.
		btnCopyrightsPanelBack.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_back").Replace("lt", "<");
		txtTelif.text = XMLStringsReader.GetString ("txt_telif");
		txtYayinTarihi.text = XMLStringsReader.GetString ("txt_yayin_tarihi");
		txtVersiyon.text = XMLStringsReader.GetString ("txt_versiyon");
		txtDigerOyunlar.text = XMLStringsReader.GetString ("txt_diger_oyunlar");
		txtDigerTelif.text = XMLStringsReader.GetString ("txt_diger_telif");
	}

	void ButtonCopyrightsPanelBackOnClick(){
		copyrightsPanel.SetActive (false);
	}

	void ButtonKesfetOnClick(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Ellenor");
	}

	void Start () {
		// Keeps the screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Read once here, so the start button uses the level that was saved when this scene
		// started.
		levelNo = PlayerPrefs.GetInt ("Level", 1);
		Time.timeScale = 1;
		btnStart.onClick.AddListener (ButtonStartClick);
		btnSettings.onClick.AddListener (ButtonSettingsClick);
		btnExit.onClick.AddListener (ButtonExitClick);
		btnYes.onClick.AddListener (ButtonYesClick);
		btnNo.onClick.AddListener (ButtonNoClick);
		btnCopyrights.onClick.AddListener (ButtonCopyrightsOnClick);
		btnKesfet.onClick.AddListener (ButtonKesfetOnClick);
		btnCopyrightsPanelBack.onClick.AddListener (ButtonCopyrightsPanelBackOnClick);

	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			btnClick.Play ();
			panel.SetActive (true);
		}
	}

	void ButtonCopyrightsOnClick(){
		copyrightsPanel.SetActive (true);
	}

	void ButtonStartClick(){
		// Maps the level to its block of twenty: levels 1-20 open Sections1, 21-40 open Sections2,
		// and so on. For example, level 47 opens Sections3, any level above 100 opens Sections6,
		// and a level below 1 loads nothing.
		if (levelNo >= 1 && levelNo <= 20) {
			SceneManager.LoadScene ("Sections1");
		}
		if (levelNo >= 21 && levelNo <= 40) {
			SceneManager.LoadScene ("Sections2");
		}
		if (levelNo >= 41 && levelNo <= 60) {
			SceneManager.LoadScene ("Sections3");
		}
		if (levelNo >= 61 && levelNo <= 80) {
			SceneManager.LoadScene ("Sections4");
		}
		if (levelNo >= 81 && levelNo <= 100) {
			SceneManager.LoadScene ("Sections5");
		}
		if ((levelNo >= 101 && levelNo <= 120) || levelNo > 120) {
			SceneManager.LoadScene ("Sections6");
		}
	}

	void ButtonSettingsClick(){
		SceneManager.LoadScene ("Settings");
	}

	void ButtonExitClick(){
		btnClick.Play ();
		panel.SetActive (true);
	}

	void ButtonYesClick(){
		Application.Quit ();
	}

	void ButtonNoClick(){
		btnClick.Play ();
		panel.SetActive (false);
	}
}
