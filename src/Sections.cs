/*
 * Level-select page for one block of twenty levels. The block number is read from the txtbolumNo
 * label, so one script serves Sections1 to Sections6. Start marks played and current levels from
 * the saved level, and each button loads its level only if it is unlocked and only after the click
 * sound ends. Buttons, swipes and Escape move between pages or back to the menu, and the direction
 * is saved for the next page's Awake to use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Sections : MonoBehaviour {

	public Sprite bolumAcik;
	public Sprite bolumOynanmis;
	public Text txtbolumNo;
	public Button btnPrevious;
	public Button btnExit;
	public Button btnNext;
	public Button[] buttons;
	public AudioSource btnClickSound;
	public GameObject anim;

	int levelNo;
	int bolumNo;
	Vector2 startPos;
	/// <summary>
	/// Minimum horizontal travel, in screen pixels, for a touch to count as a swipe.
	/// </summary>
	float swipeDistance = 60.0f;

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

		btnPrevious.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_previous");
		btnNext.GetComponentInChildren<Text> ().text = XMLStringsReader.GetString("btn_next");

		levelNo = PlayerPrefs.GetInt ("Level", 1);

		// Written by the next and previous handlers just before the scene changes, so the new page
		// picks the animator controller that matches the direction; it defaults to "Next".
		string animName = PlayerPrefs.GetString ("AnimController", "Next");

		if (animName == "Next") {
			anim.GetComponent<Animator> ().runtimeAnimatorController = Resources.Load ("NextSectionsController") as RuntimeAnimatorController;
		}
		if (animName == "Previous") {
			anim.GetComponent<Animator> ().runtimeAnimatorController = Resources.Load ("PreviousSectionController") as RuntimeAnimatorController;
		}
	}

	void Start () {
		Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		btnExit.onClick.AddListener (ButtonExitClick);
		btnPrevious.onClick.AddListener (ButtonPreviousClick);
		btnNext.onClick.AddListener (ButtonNextClick);
		// Convert.ToInt32 throws if the label text is not a whole number.
		bolumNo = Convert.ToInt32 (txtbolumNo.text);

		for (int i = 0; i < buttons.Length; i++) {
			// j is copied on each pass so each listener captures its own 1-based slot; capturing i
			// instead would give every button the final loop value.
			int j = i + 1;
			buttons [i].onClick.AddListener (() => LevelsLoading (j));
		}

		// Pages fully behind the saved level show all twenty buttons as played, the page holding
		// the saved level marks up to it, and later pages keep their default look. For example,
		// level 47 on page 3 passes 7.
		switch (bolumNo) {
		case 1:				// 1. Bolumu Isle

			if (levelNo > 20) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if(levelNo >= 1){
				ButonlariIsle (levelNo);
			}

			break;
		case 2:				// 2. Bolumu Isle

			if (levelNo > 40) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if (levelNo >= 21) {
				ButonlariIsle (levelNo - 20);
			}

			break;
		case 3:				// 3. Bolumu Isle

			if (levelNo > 60) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if (levelNo >= 41) {
				ButonlariIsle (levelNo - 40);
			}

			break;
		case 4:				// 4. Bolumu Isle

			if (levelNo > 80) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if(levelNo >= 61){
				ButonlariIsle (levelNo - 60);
			}

			break;
		case 5:				// 5. Bolumu Isle

			if (levelNo > 100) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if (levelNo >= 81) {
				ButonlariIsle (levelNo - 80);
			}

			break;
		case 6:		      		// 6. Bolumu Isle

			if (levelNo >= 120) {
				for (int i = 0; i < 20; i++) {
					buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
					buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
				}
			} else if (levelNo >= 101) {
				ButonlariIsle (levelNo - 100);
			}
			break;

		default:

			break;
		}
	}

	/// <summary>
	/// Marks slots 0 to level-1 as played, then restyles slot level-1 as the open one. With level
	/// 7, slots 0-5 look played and slot 6 looks open.
	/// </summary>
	void ButonlariIsle(int level){
		for (int i = 0; i < level; i++) {
			buttons [i].GetComponent<Image> ().sprite = bolumOynanmis;
			buttons [i].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
		}

		if (level != 21) {
			buttons [level - 1].GetComponent<Image> ().sprite = bolumAcik;
			buttons [level - 1].GetComponentInChildren<Text> ().color = new Color32 (0, 0, 0, 255);
		}
	}

	void ButtonNextClick(){
		PlayerPrefs.SetString ("AnimController", "Next");
		// The page number is re-read from the label; past page 6 nothing loads.
		bolumNo = Convert.ToInt32 (txtbolumNo.text);
		bolumNo++;
		if (bolumNo <= 6) {
			switch (bolumNo) {
			case 1:
				SceneManager.LoadScene ("Sections1");
				break;
			case 2:
				SceneManager.LoadScene ("Sections2");
				break;
			case 3:
				SceneManager.LoadScene ("Sections3");
				break;
			case 4:
				SceneManager.LoadScene ("Sections4");
				break;
			case 5:
				SceneManager.LoadScene ("Sections5");
				break;
			case 6:
				SceneManager.LoadScene ("Sections6");
				break;
			default:
				break;
			}
		}
	}

	void ButtonPreviousClick(){
		PlayerPrefs.SetString ("AnimController", "Previous");
		bolumNo = Convert.ToInt32 (txtbolumNo.text);
		bolumNo--;
		// On page 1 the decrement gives 0 and nothing loads, so previous does nothing on the first
		// page.
		if (bolumNo >= 1) {
			switch (bolumNo) {
			case 1:
				SceneManager.LoadScene ("Sections1");
				break;
			case 2:
				SceneManager.LoadScene ("Sections2");
				break;
			case 3:
				SceneManager.LoadScene ("Sections3");
				break;
			case 4:
				SceneManager.LoadScene ("Sections4");
				break;
			case 5:
				SceneManager.LoadScene ("Sections5");
				break;
			case 6:
				SceneManager.LoadScene ("Sections6");
				break;
			default:
				break;
			}
		}
	}

	void LevelsLoading(int index) {
		bolumNo = Convert.ToInt32 (txtbolumNo.text);
		// Turns a 1-based slot into an absolute level: slot 5 on page 3 becomes 45.
		switch (bolumNo) {
		case 1:
			break;
		case 2:
			index += 20;
			break;
		case 3:
			index += 40;
			break;
		case 4:
			index += 60;
			break;
		case 5:
			index += 80;
			break;
		case 6:
			index += 100;
			break;
		default:
			break;
		}

		string lvl = "Level";
		lvl += index.ToString ();

		// Levels above the saved level ignore the click; unlocked ones load only after the click
		// sound finishes.
		if (index <= levelNo) {
			StartCoroutine (WaitSoundPlay ((bool callback) => {
				if(!callback)
					SceneManager.LoadScene (lvl);
			}));
		}
	}

	void ButtonExitClick() {
		SceneManager.LoadScene ("MainMenuSabit");
	}

	void Update() {

		if (Input.touchCount > 0) {
			// Only the first touch is tracked, from its Began phase to its Ended phase.
			Touch touch = Input.touches [0];
			switch (touch.phase) {
			
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Ended:
				// Only the x coordinates are compared.
				float swipeDistHorizontal = touch.position.x - startPos.x;

					// A rightward swipe goes to the previous page and a leftward one to the next.
					// For example, a touch moving from x 100 to x 200 gives +100, which is more
					// than 60, so it goes to the previous page.
					if (swipeDistHorizontal > swipeDistance) {
						ButtonPreviousClick ();
					} else if (swipeDistHorizontal < -1 * swipeDistance) {
						ButtonNextClick ();
					}
				break;
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenuSabit");
		}
	}

	IEnumerator WaitSoundPlay(Action<bool> callback)
	{
		btnClickSound.Play ();
		// Waits for the clip's full length in scaled time, which Start set to run at timescale 1.
		yield return new WaitForSeconds (btnClickSound.clip.length);
		callback (false);
	}

}
