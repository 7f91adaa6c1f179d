/*
 * Unity title screen script. Awake chooses a localization from the "LangStatus" preference and
 * fills the title, info and button texts. Both the next button and the Escape key load the scene
 * named "Level" followed by the stored level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Titles : MonoBehaviour {

    public Button btnNext;
    public Text txtUnvan;
    public Text txtInfo;

    // Use this for initialization
    private void Awake()
    {
        int langStatus = PlayerPrefs.GetInt("LangStatus", 0);
        string txtTitle = txtUnvan.text;

        if (langStatus == 0)
        {
            XMLStringsReader.LoadLocalization("default");
        }
        // For English, the title text set in the scene is mapped to its English form, and an
        // unlisted title passes through unchanged. For any value other than 0 or 1, nothing is
        // loaded here, so GetString uses the last loaded table or loads one itself.
        if (langStatus == 1)
        {
            switch (txtTitle)
            {
                case "ÇAYLAK":
                    txtTitle = "NOOB";
                    break;
                case "ASİSTAN":
                    txtTitle = "ASSISTANT";
                    break;
                case "UZMAN":
                    txtTitle = "EXPERT";
                    break;
                case "PROFESÖR":
                    txtTitle = "PROFESSOR";
                    break;
                case "ORDİNARYUS":
                    txtTitle = "ORDINARYUS";
                    break;
                default:
                    break;
            }

            XMLStringsReader.LoadLocalization("en");
            txtUnvan.text = txtTitle;
        }


        // This must run after the LoadLocalization calls above. The "qt" placeholder in the button
        // string is replaced with ">".
        btnNext.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_progress").Replace("qt", ">");
        txtInfo.text = XMLStringsReader.GetString("txt_info");
    }

    void Start()
    {
        btnNext.onClick.AddListener(BtnNextOnClick);
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BtnNextOnClick();
        }
    }

    /// <summary>
    /// With no stored "Level" this loads scene "Level1", and a stored 3 loads "Level3".
    /// </summary>
    private void BtnNextOnClick()
    {
        int level = PlayerPrefs.GetInt("Level", 1);

        string nextLevel = "Level";
        nextLevel += level.ToString();

        SceneManager.LoadScene(nextLevel);
    }

}
