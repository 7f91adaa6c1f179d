/*
 * Final-level screen: Awake loads the string table chosen by the saved LangStatus and fills the
 * labels and the browse button's caption. Start wires that button to open a store page in the
 * browser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LastLevel : MonoBehaviour {

	public Text txtTebrik;
	public Text txtEnIyi;
	public Text txtYeniBolumler;
	public Text txtDigerleri;
	public Button btnBrowse;

	void Awake(){
		// Only the values 0 and 1 trigger a load; any other value skips loading here.
		int langStatus = PlayerPrefs.GetInt ("LangStatus", 0);
		if (langStatus == 0) {
			// Turkish
			XMLStringsReader.LoadLocalization ("default");
		}

		if (langStatus == 1) {
			// English
			XMLStringsReader.LoadLocalization ("en");
		}

		btnBrowse.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString ("btn_browse");
		txtTebrik.text = XMLStringsReader.GetString ("txt_tebrik_son_bolum");
		txtEnIyi.text = XMLStringsReader.GetString ("txt_en_iyi");
		txtYeniBolumler.text = XMLStringsReader.GetString ("txt_yeni_bolumler");
		txtDigerleri.text = XMLStringsReader.GetString ("txt_digerleri");
	}

	void Start () {
		btnBrowse.onClick.AddListener (delegate {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Ellenor");
		});
	}
}
