/*
 * Settings screen for sound and language. Awake reads both saved choices, highlights the matching
 * buttons and loads the string table, and each click saves the new choice, updates the highlight
 * and applies it at once. Sound changes go to the music object held by ArkaPlanMuzigi.obje, and
 * language changes reload the table and refresh the four captions. Both Back and Escape return to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement ;

public class Settings : MonoBehaviour {

	public Button btnBack;
	public Button btnSoundOpen;
	public Button btnSoundClose;
	public Button btnLangTR;
	public Button btnLangEN;
	public Sprite sesAcik;
	public Sprite sesAcikSecili;
	public Sprite sesKapali;
	public Sprite sesKapaliSecili;
	public Sprite secili;
	public Text txtSes;
	public Text txtDil;
	public Text txtBaslik;
	public AudioSource btnClickSound;


	/// <summary>
	/// 0 is stored by the open-sound button, which starts the music, and 1 by the close-sound
	/// button, which stops it.
	/// </summary>
	int soundStatus;
	int langStatus;
	ArkaPlanMuzigi muzik;

	void Awake () {
		// With no saved keys both reads give 0, so a first visit shows the open-sound and
		// first-language buttons as selected.
		soundStatus = PlayerPrefs.GetInt ("SoundStatus");
		langStatus = PlayerPrefs.GetInt ("LangStatus");
		// Static reference taken from ArkaPlanMuzigi; the sound handlers call into it, so it must
		// be set before those buttons are used.
		muzik = ArkaPlanMuzigi.obje;

		if (soundStatus == 0) {
			SoundButtonStatusChange (0);
		} 
		if(soundStatus == 1) {
			SoundButtonStatusChange (1);
		}
		if (langStatus == 0) {
			LangButtonStatusChange (0);
			XMLStringsReader.LoadLocalization ("default");
		}
		if (langStatus == 1) {
			LangButtonStatusChange (1);
			XMLStringsReader.LoadLocalization ("en");
		}

		txtSes.text = XMLStringsReader.GetString ("txt_ses");
		txtDil.text = XMLStringsReader.GetString ("txt_dil");
		txtBaslik.text = XMLStringsReader.GetString ("txt_baslik1");
		btnBack.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_back").Replace("lt","<");
	}

	void Start () {
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		btnBack.onClick.AddListener (ButtonBackClick);
		btnSoundOpen.onClick.AddListener (ButtonSoundOpenClick);
		btnSoundClose.onClick.AddListener (ButtonSoundCloseClick);
		btnLangTR.onClick.AddListener (ButtonLangTRClick);
		btnLangEN.onClick.AddListener (ButtonLangENClick);
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenuSabit");
		}
	}

	/// <summary>
	/// The table is reloaded before the captions are fetched, so that they come out in the new
	/// language.
	/// </summary>
	void ButtonLangENClick(){
		btnClickSound.Play ();
		LangButtonStatusChange (1);
		PlayerPrefs.SetInt ("LangStatus", 1);
		XMLStringsReader.LoadLocalization ("en");
		txtSes.text = XMLStringsReader.GetString ("txt_ses");
		txtDil.text = XMLStringsReader.GetString ("txt_dil");
		txtBaslik.text = XMLStringsReader.GetString ("txt_baslik1");
		btnBack.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_back").Replace("lt","<");
	}

	void ButtonLangTRClick(){
		btnClickSound.Play ();
		LangButtonStatusChange (0);
		PlayerPrefs.SetInt ("LangStatus", 0);
		XMLStringsReader.LoadLocalization ("default");
		txtSes.text = XMLStringsReader.GetString ("txt_ses");
		txtDil.text = XMLStringsReader.GetString ("txt_dil");
		txtBaslik.text = XMLStringsReader.GetString ("txt_baslik1");
		btnBack.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_back").Replace("lt","<");
	}

	void ButtonSoundCloseClick(){
		btnClickSound.Play ();
		SoundButtonStatusChange (1);
		PlayerPrefs.SetInt ("SoundStatus", 1);
		muzik.StopSound ();
	}

	void ButtonSoundOpenClick(){
		btnClickSound.Play ();
		SoundButtonStatusChange (0);
		PlayerPrefs.SetInt ("SoundStatus", 0);
		muzik.StartSound ();
	}

	void ButtonBackClick(){
		SceneManager.LoadScene ("MainMenuSabit");
	}

	/// <summary>
	/// Swaps the sprites so only the chosen sound button shows its selected variant; any other
	/// status value changes nothing.
	/// </summary>
	void SoundButtonStatusChange(int status){
		switch (status) {
		case 0:
			btnSoundOpen.GetComponent<Image> ().sprite = sesAcikSecili;
			btnSoundClose.GetComponent<Image> ().sprite = sesKapali;
			break;
		case 1:
			btnSoundOpen.GetComponent<Image> ().sprite = sesAcik;
			btnSoundClose.GetComponent<Image> ().sprite = sesKapaliSecili;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Gives the chosen language button the secili sprite and full alpha, while the other gets no
	/// sprite and alpha 0 so it looks unselected.
	/// </summary>
	void LangButtonStatusChange(int status){
		switch (status) {
		case 0:
			btnLangTR.GetComponent<Image> ().sprite = secili;
			btnLangEN.GetComponent<Image> ().sprite = null;
			btnLangTR.GetComponent<Image> ().color = new Color32 (255, 255, 225, 255);
			btnLangEN.GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);
			break;
		case 1:
			btnLangTR.GetComponent<Image> ().sprite = null;
			btnLangEN.GetComponent<Image> ().sprite = secili;
			btnLangTR.GetComponent<Image> ().color = new Color32 (255, 255, 225, 0);
			btnLangEN.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			break;
		default:
			break;
		}
	}
}
