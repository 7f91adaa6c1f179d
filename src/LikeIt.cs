/*
 * Screen with a like button that opens a store page, plus a way back into play. Awake fills the
 * captions from the string table chosen by the saved LangStatus, and both the exit button and the
 * Escape key load the scene of the saved level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LikeIt : MonoBehaviour {

	public Text txtLike;
	public Button btnLike;
	public Button btnExit;

	// Use this for initialization


	void Awake(){
		int langStatus = PlayerPrefs.GetInt ("LangStatus", 0);
		if (langStatus == 0) {
			// Turkish
			XMLStringsReader.LoadLocalization ("default");
		}

		if (langStatus == 1) {
			// English
			XMLStringsReader.LoadLocalization ("en");
		}

		btnLike.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_like");
		txtLike.text = XMLStringsReader.GetString ("txt_like");
	}

	void Start () {
		btnLike.onClick.AddListener (ButtonLikeOnClick);
		btnExit.onClick.AddListener (ButtonExitOnClick);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ButtonExitOnClick ();
		}
	}

	private void ButtonExitOnClick(){
		// Builds the scene name from the saved level: level 7 gives "Level7", and with no saved
		// key it falls back to "Level1".
		int level = PlayerPrefs.GetInt ("Level", 1);
		string levelName = "Level";
		levelName +=level.ToString();
		SceneManager.LoadScene (levelName);
	}

	private void ButtonLikeOnClick(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=net.ellenor.beans");
	}
}
