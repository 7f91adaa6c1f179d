/*
 * Runs one puzzle level scene: the player types a number on a keypad, the number is checked
 * against cevap while a countdown runs, and lives, ad rewards and scene changes are handled around
 * that check. Awake loads the localized texts, builds LifeSystem, Timer and TimeDifference, and
 * reads saved progress from PlayerPrefs. Start wires the buttons and adds any lives earned while
 * the game was closed. Update runs the countdown, takes a life through the Wait coroutine when
 * time runs out, counts down to the next free life and refreshes the ad buttons. State passes
 * between scenes through PlayerPrefs: "Level" holds the progress counter, the scene name holds the
 * stored answer of a solved level, and "HealthWaitTime" with "CanDoldurmaDurumu" track the wait
 * for a new life.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreateLevels : MonoBehaviour {

    public GameObject exitPanel, answerPanel, bolumuAtlaPanel, bildinPanel, bilemedinPanel, haklarBittiPanel, internetYokPanel, sonBolumPanel;
    public Button btnExit, btnAnswer, btnNext;
    public Text txtLevelName, txtTime;
    /// <summary>
    /// Awake and CanDurumunuIsle index this array from 0 to 4, so it needs at least five entries,
    /// each with a SpriteRenderer and an Animator.
    /// </summary>
    public GameObject[] health; // sırasıyla 1 ile 5. sıradaki oyun nesneleri
    /// <summary>
    /// canVar is shown on filled life slots and canYok on empty ones.
    /// </summary>
    public Sprite canVar, canYok;
    public AudioSource btnClickSound, bildinSound, bilemedinSound, hakSound, saniyeSound;
    public Button btnYes, btnNo, btnBack, btnNumberDelete, btnAnswerOk;
    public Button[] btnNumbers;
    public Text txtAnswer;
    public Button btnSkipYes, btnSkipNo, btnWatchAd, btnNextLevel;
    public GameObject saniyeKazandin;
    public Button btnRetry, btnWatchAdAndAddHealth, btnHealthPanelExit, btnInternetPanelExit;
    public Text txtHealtTimeRemaining;
    
    private int levelNo;
    /// <summary>
    /// Expected answer for this scene. ButtonAnswerOkClick compares the typed text with it, and a
    /// solved or skipped level stores it in PlayerPrefs under the scene name.
    /// </summary>
    public int cevap;
    public Text soruIsaretiText;

    // Global değişkenler
    private bool cevapVerildi;  
    /// <summary>
    /// Assigned nowhere in this class.
    /// </summary>
    private DateTime instantDateTime;   
    /// <summary>
    /// Seconds left until the next life is granted while lives are missing. Update counts it down
    /// and HealthTimer runs when it drops below 0.1.
    /// </summary>
    private float canDoldurmaSuresi;

    /// <summary>
    /// Holds -1 when nothing is stored under the scene name. Any other value means the level was
    /// already solved or skipped, and that changes how Start, Exit, Next and the answer button
    /// behave.
    /// </summary>
    private int bolumCevabi;
    private string levelName;
    /// <summary>
    /// sesKontrol makes sure at most one countdown clip starts per countdown; only Wait clears it.
    /// cikisReklami makes the app quit once an interstitial closes.
    /// </summary>
    private bool sesKontrol, cikisReklami;
    /// <summary>
    /// Remembers which reward the rewarded video was opened for. UserHasBeenRewarded compares it
    /// with the exact same literal strings.
    /// </summary>
    private string odul;
    /// <summary>
    /// Filled in Awake with nine clips. Index i is played when the seconds reading is i + 1.
    /// </summary>
    private AudioClip[] saniyeClip;
    public Text txtSure, txtExit, txtTebrik, txtSaniyeKazandin, txtBilemedin, txtBolumuGec, txtYada, txtIzle, txtHakBitti, txtHakIcinKalanSure, txtOzellik, txtNetKontrol, txtHakYada, txtHakIzle;

    private bool debugMode = false;
    
    LifeSystem ls;
    Timer timer;
    TimeDifference td;
    private void Awake()
    {
        // A LangStatus of 0 loads "default" and 1 loads "en". Any other value loads no
        // localization before the texts below are read.
        int langStatus = PlayerPrefs.GetInt("LangStatus", 0);
        // 0 = türkçe dil
        if (langStatus == 0)
        {
            XMLStringsReader.LoadLocalization("default");
        }
        // 1 = ingilizce dil
        if (langStatus == 1)
        {
            XMLStringsReader.LoadLocalization("en");
        }

        /// Level panel text dilini ayarla
        txtSure.text = XMLStringsReader.GetString("txt_sure");
        btnAnswer.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_answer");
        txtExit.text = XMLStringsReader.GetString("txt_exit");
        btnYes.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_yes");
        btnNo.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_no");
        btnNumberDelete.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_delete");
        // Every "lt" in the stored string is replaced with "<", and in the strings below every
        // "qt" becomes ">".
        btnBack.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_tekrar_dusun").Replace("lt", "<");
        txtTebrik.text = XMLStringsReader.GetString("txt_tebrik");
        txtSaniyeKazandin.text = XMLStringsReader.GetString("txt_saniye_kazandin");
        btnNextLevel.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_next_level").Replace("qt", ">");
        txtBilemedin.text = XMLStringsReader.GetString("txt_bilemedin");
        btnRetry.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_retry").Replace("qt", ">");
        txtBolumuGec.text = XMLStringsReader.GetString("txt_hak_gidecek");
        txtYada.text = XMLStringsReader.GetString("txt_yada");
        txtIzle.text = XMLStringsReader.GetString("txt_izle");
        txtHakBitti.text = XMLStringsReader.GetString("txt_hak_bitti");
        txtHakIcinKalanSure.text = XMLStringsReader.GetString("txt_hak_kalan_sure");
        btnHealthPanelExit.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_close");
        txtOzellik.text = XMLStringsReader.GetString("txt_ozellik");
        txtNetKontrol.text = XMLStringsReader.GetString("txt_baglanti_kontrol");
        btnInternetPanelExit.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_close");
        btnSkipYes.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_yes");
        btnSkipNo.GetComponentInChildren<Text>().text = XMLStringsReader.GetString("btn_no");
        txtHakYada.text = XMLStringsReader.GetString("txt_yada");
        txtHakIzle.text = XMLStringsReader.GetString("txt_izle");

        // Built before the slots are drawn, because the loop below reads ls.getLife() to decide
        // how many slots show canVar.
        ls = new LifeSystem(5, 0, 5);
        timer = new Timer(91.0f, true, true, true, Timer.Counting.DECREASE, "Timer");
        td = new TimeDifference();

        // Advert's events are reached through the type, so these subscriptions outlive the scene
        // unless OnDestroy removes them.
        Advert.OnInterstitialCompleted += UserHasBeenInterstitialClosed;
        Advert.OnRewardedCompleted += UserHasBeenRewarded;

        // All five slots are cleared first, then only the first getLife() of them are filled. For
        // example, 3 lives fills indices 0 to 2.
        health[0].GetComponent<SpriteRenderer>().sprite = canYok;
        health[1].GetComponent<SpriteRenderer>().sprite = canYok;
        health[2].GetComponent<SpriteRenderer>().sprite = canYok;
        health[3].GetComponent<SpriteRenderer>().sprite = canYok;
        health[4].GetComponent<SpriteRenderer>().sprite = canYok;

        for (int x = 0; x < ls.getLife(); x++)
        {
            health[x].GetComponent<SpriteRenderer>().sprite = canVar;
        }

        levelName = SceneManager.GetActiveScene().name;
        levelNo = PlayerPrefs.GetInt("Level", 1);

        // Anything other than -1 marks this level as already solved.
        bolumCevabi = PlayerPrefs.GetInt(levelName, -1);

        // Drops the first five characters of the scene name, so "Level12" is shown as "12".
        // ButtonNextClick and ButtonNextLevelClick rely on the same naming.
        string sahneNo = levelName.Substring(5, levelName.Length - 5);
        txtLevelName.text = XMLStringsReader.GetString("txt_bolum_adi") + " " + sahneNo;

        CanDoldurmaSuresiniHesapla();

        // While at least one life remains, the flag goes back to 0, so the next time lives run out
        // Update stores a new wait start time.
        if (ls.getLife() >= 1)
        {
            PlayerPrefs.SetInt("CanDoldurmaDurumu", 0);
        }

        saniyeClip = new AudioClip[9];
        saniyeClip[0] = Resources.Load("saniye1") as AudioClip;
        saniyeClip[1] = Resources.Load("saniye2") as AudioClip;
        saniyeClip[2] = Resources.Load("saniye3") as AudioClip;
        saniyeClip[3] = Resources.Load("saniye4") as AudioClip;
        saniyeClip[4] = Resources.Load("saniye5") as AudioClip;
        saniyeClip[5] = Resources.Load("saniye6") as AudioClip;
        saniyeClip[6] = Resources.Load("saniye7") as AudioClip;
        saniyeClip[7] = Resources.Load("saniye8") as AudioClip;
        saniyeClip[8] = Resources.Load("saniye9") as AudioClip;

        // Only the vertical position is forced to 70; the horizontal position from the layout is
        // kept.
        btnExit.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnExit.GetComponent<RectTransform>().anchoredPosition.x, 70.0f);
        btnAnswer.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnAnswer.GetComponent<RectTransform>().anchoredPosition.x, 70.0f);
        btnNext.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnNext.GetComponent<RectTransform>().anchoredPosition.x, 70.0f);

        // Both ad buttons start dimmed; Update sets their alpha to 30 or 255 each frame, depending
        // on whether a rewarded ad is available.
        btnWatchAd.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle butonu, video yok ise soluk görünsün
        btnWatchAdAndAddHealth.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle (+1hak) butonu, video yok ise soluk görünsün
    }
    void Start () {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;  // mobil cihaz kendini otomatik uyutmasın
        
        // The answer display starts at "0". NumpadEvent treats "0" as empty.
        txtAnswer.text = "0";

        // On an already solved level the answer is shown, the answer button is dimmed and the
        // countdown never runs.
        if (bolumCevabi != -1)
        {
            btnAnswer.GetComponent<Image>().color = new Color32(255, 255, 255, 150);
            soruIsaretiText.text = cevap.ToString();
            isTimer = false;
            txtTime.text = "--.--";
        }

        btnExit.onClick.AddListener(ButtonExitClick);
        btnAnswer.onClick.AddListener(ButtonAnswerClick);
        btnNext.onClick.AddListener(ButtonNextClick);
        btnYes.onClick.AddListener(ButtonYesClick);
        btnNo.onClick.AddListener(ButtonNoClick);
        btnBack.onClick.AddListener(ButtonBackClick);
        btnNumberDelete.onClick.AddListener(ButtonNumberDeleteClick);
        btnAnswerOk.onClick.AddListener(ButtonAnswerOkClick);
        btnSkipYes.onClick.AddListener(ButtonSkipYesClick);
        btnSkipNo.onClick.AddListener(ButtonSkipNoClick);
        btnWatchAd.onClick.AddListener(ButtonWatchAdClick);
        btnNextLevel.onClick.AddListener(ButtonNextLevelClick);
        btnRetry.onClick.AddListener(ButtonRetryClick);
        btnWatchAdAndAddHealth.onClick.AddListener(ButtonWatchAndAddHealthClick);
        btnHealthPanelExit.onClick.AddListener(ButtonHealthPanelExitClick);
        btnInternetPanelExit.onClick.AddListener(ButtonInternetPanelExitOnClick);

        for (int x = 0; x < btnNumbers.Length; x++)
        {
            // A copy is taken per pass because every lambda would otherwise share x and read its
            // final value, btnNumbers.Length. With the copy, button k enters digit k.
            int idx = x;
            btnNumbers[x].onClick.AddListener(() => NumpadEvent(idx));
        }

        // Runs after the listeners are added and gives back lives for the minutes TimeDifference
        // counted since it last saved a time.
        CanDurumunuIsle();

        Advert.ShowBanner();
    }
    /// <summary>
    /// Adds one life for each full 10 minutes recorded by td, capped at the empty slots. Example: 2
    /// lives and 35 minutes gone gives 3 added, reaching 5; 65 minutes still stops at 5. td then
    /// counts from now, so the same minutes are not counted again.
    /// </summary>
    private void CanDurumunuIsle()
    {
        // can durumu ile alakalı
        int fark = td.getMinuteDiff();  // arada geçen dakikayı geri gönder
        // Saved right after the difference is read, so the next call only counts minutes from this
        // point on.
        td.SaveCurrentTime();
        int bosta_kalan_can = ls.getMaxLife() - ls.getLife();
        // Integer division drops the remainder, so 19 minutes counts as 1 life.
        int artan_can = fark / 10;

        if (artan_can >= 1)
        {
            if (artan_can > bosta_kalan_can)
            {
                artan_can = bosta_kalan_can;
            }
            int guncelle_can = artan_can + ls.getLife();
            // Starts at the current life count, so only the new slots are lit. With 2 lives and 3
            // gained, indices 2, 3 and 4 get canVar.
            for (int x = ls.getLife(); x < guncelle_can; x++)
            {
                health[x].GetComponent<SpriteRenderer>().sprite = canVar;
            }
            ls.setLife(guncelle_can);
        }

        // If the saved timer had run out, having a life again gives the level a full timer.
        if (ls.getLife() > 0 && timer.getTime() <= 0.0f)
        {
            timer.resetTimer();
        }
    }
    private void CanDoldurmaSuresiniHesapla()
    {
        // Holds DateTime.Now.ToString() as written by Update the first time lives ran out. It is
        // empty if lives have never run out.
        string date = PlayerPrefs.GetString("HealthWaitTime", string.Empty);
        DateTime oldDate = DateTime.Now;
        if (date != string.Empty)
        {
            oldDate = Convert.ToDateTime(date);
            // Only the Minutes and Seconds parts of the elapsed span are used. A minutes part of 1
            // to 9 takes 60 s per minute off 600; any other value keeps 600.
            TimeSpan start = DateTime.Now - oldDate;
            int seconds = start.Seconds;
            int minute = start.Minutes;
            int bolum = 600;    // 10 dakika
            switch (minute)
            {
                case 1:
                    bolum = 540;    
                    break;
                case 2:
                    bolum = 480;    
                    break;
                case 3:
                    bolum = 420;    
                    break;
                case 4:
                    bolum = 360;    
                    break;
                case 5:
                    bolum = 300;    
                    break;
                case 6:
                    bolum = 240;    
                    break;
                case 7:
                    bolum = 180;    
                    break;
                case 8:
                    bolum = 120;    
                    break;
                case 9:
                    bolum = 60;     
                    break;
            }
            if (seconds > 600)
            {
                seconds = 600;
            }
            // Example: 3 min 20 s since the stored time gives 420 - 20 = 400 seconds until the
            // next life.
            canDoldurmaSuresi = bolum - seconds;
            DebugMessage("Can doldurma süresi: " + canDoldurmaSuresi);
        }
        else
        {
            canDoldurmaSuresi = 600.0f;     // 10dk birim saniye
            DebugMessage("Can doldurma süresi: " + canDoldurmaSuresi);
        }
    }
    private void ButtonInternetPanelExitOnClick()
    {
        DebugMessage("İnternet uyarı paneli kapat bütonuna tıklandı");
        btnClickSound.Play();
        internetYokPanel.SetActive(false);
    }
    private void ButtonHealthPanelExitClick()
    {
        DebugMessage("Haklar bitti paneli kapat bütonuna tıklandı");
        // Set before the ad is shown, so UserHasBeenInterstitialClosed quits after this ad. The
        // interstitial from InterstitialAdWait leaves the flag false and does not quit.
        cikisReklami = true;
        if (Advert.IsInterstitialAdsAvailable())
        {
            Advert.ShowInterstitial();
        }else
        {
            Application.Quit();
        }
    }
    private void ButtonWatchAndAddHealthClick()
    {
        DebugMessage("+1 hak eklemek için video izle bütonuna tıklandı");
        btnClickSound.Play();
        if (Advert.IsRewardedAdsAvailable())
        {
            // The tag tells UserHasBeenRewarded to add a life when the video completes.
            odul = "Can ekle";
            Advert.ShowRewardBasedVideo();
        }else
        {
            btnWatchAd.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle butonu, video yok ise soluk görünsün
            btnWatchAdAndAddHealth.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle (+1hak) butonu, video yok ise soluk görünsün
        }
    }
    /// <summary>
    /// Runs each time the refill countdown in Update reaches zero. It fills the slot at index
    /// getLife(), the first empty one, and restarts the level timer. When lives are already full it
    /// does nothing.
    /// </summary>
    private void HealthTimer()
    {
        if (ls.getLife() < ls.getMaxLife())
        {
            haklarBittiPanel.SetActive(false);
            health[ls.getLife()].GetComponent<SpriteRenderer>().sprite = canVar;
            ls.addLife();
            timer.resetTimer();
            isTimer = true;
        }
    }
    private void ButtonRetryClick()
    {
        btnClickSound.Play();
        answerPanel.SetActive(false);
        bilemedinPanel.SetActive(false);
        Advert.ShowBanner();
    }
    private void ButtonNextLevelClick()
    {
        // bölüm içeriden geçilmiyorsa
        if (bolumCevabi == -1)
        {
            SonrakiBolumeGec();
        }else
        { // bölüm içeriden geçiliyorsa
            // For a level that was already solved, the next scene comes from the scene name:
            // "Level7" loads "Level8".
            int sahneNo = Convert.ToInt32(levelName.Substring(5, levelName.Length - 5));
            sahneNo++;
            string sonrakiSahne = "Level";
            sonrakiSahne += sahneNo.ToString();
            SceneManager.LoadScene(sonrakiSahne, LoadSceneMode.Single);
        }
    }
    private void ButtonWatchAdClick()
    {
        btnClickSound.Play();
        if (Advert.IsRewardedAdsAvailable())
        {
            // This tag makes the reward skip the level.
            odul = "Bölümü geç";
            Advert.ShowRewardBasedVideo();
        }
        else
        {
            btnWatchAd.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle butonu, video yok ise soluk görünsün
            btnWatchAdAndAddHealth.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle (+1hak) butonu, video yok ise soluk görünsün
        }
    }
    private void ButtonSkipNoClick()
    {
        btnClickSound.Play();
        bolumuAtlaPanel.SetActive(false);
        isTimer = true;
        saniyeSound.UnPause();
        Advert.ShowBanner();
    }
    private void ButtonSkipYesClick()
    {
        btnClickSound.Play();
        // Skipping costs one life and is refused while only one life remains. The slot at index
        // getLife() - 1, the highest filled one, is cleared.
        if (ls.getLife()>1)
        {
            health[ls.getLife()-1].GetComponent<SpriteRenderer>().sprite = canYok;
            ls.lessLife();
            timer.resetTimer();
            levelNo++;
            PlayerPrefs.SetInt("Level", levelNo);
            // Storing the answer under the scene name makes this level count as solved when it is
            // loaded again.
            PlayerPrefs.SetInt(levelName, cevap);
            SonrakiBolumeGec();
        }
    }
    /// <summary>
    /// Picks the next scene from levelNo, the progress counter, not from the current scene name.
    /// Counters 11, 23, 51, 71, 91 and 111 load their own scenes first. At 121 the final panel
    /// opens in place and a scene object named "FinishMuzik" must exist. Any other value loads
    /// "Level" plus the number, e.g. 12 loads "Level12".
    /// </summary>
    private void SonrakiBolumeGec()
    {
        if (levelNo == 11)
        {
            SceneManager.LoadScene("TitleCaylak", LoadSceneMode.Single);
        }else
        {
            if (levelNo == 23)
            {
                SceneManager.LoadScene("PuanVer", LoadSceneMode.Single);
            }else
            {
                if (levelNo == 51)
                {
                    SceneManager.LoadScene("TitleAsistan", LoadSceneMode.Single);
                }else
                {
                    if (levelNo == 71)
                    {
                        SceneManager.LoadScene("TitleUzman", LoadSceneMode.Single);
                    }
                    else
                    {
                        if (levelNo == 91)
                        {
                            SceneManager.LoadScene("TitleProfesor", LoadSceneMode.Single);
                        }
                        else
                        {
                            if (levelNo == 111)
                            {
                                SceneManager.LoadScene("TitleOrdinaryus", LoadSceneMode.Single);
                            }else
                            {
                                if (levelNo == 121)
                                {
                                    sonBolumPanel.SetActive(true);
                                    GameObject.Find("FinishMuzik").GetComponent<AudioSource>().Play();
                                }else
                                {
                                    string sonrakiSahne = "Level";
                                    sonrakiSahne += levelNo.ToString();
                                    SceneManager.LoadScene(sonrakiSahne, LoadSceneMode.Single);
                                }                                
                            }                            
                        }
                    }                    
                }
            }
        }
    }
    private void ButtonAnswerOkClick()
    {
        
        // This is a plain text comparison. A leading zero cannot appear, because NumpadEvent
        // replaces "0" before adding a digit.
        if (txtAnswer.text == cevap.ToString())
        {
            bildinSound.Play();
            isTimer = false;
            levelNo++;
            PlayerPrefs.SetInt("Level", levelNo);
            PlayerPrefs.SetInt(levelName, cevap);
            // A correct answer adds 5 seconds to the remaining time, and the timer stays stopped
            // while bildinPanel is shown.
            float sure = timer.getTime();
            sure = sure + 5.0f;
            timer.setTime(sure);
            saniyeSound.Pause();
            bildinPanel.SetActive(true);
            Animator anim = saniyeKazandin.GetComponent<Animator>();
            anim.SetTrigger("saniye");

            // Checked after the increment. Solving with levelNo 8 makes it 9, and (9 - 1) % 4 == 0
            // shows an interstitial after 0.8 s.
            if ((levelNo-1)%4 == 0)
            {
                StartCoroutine(InterstitialAdWait());
            }
        }else
        {
            bilemedinSound.Play();
            // After a wrong answer, the next digit clears the old entry instead of adding to it.
            cevapVerildi = true;
            bilemedinPanel.SetActive(true);
        }
    }
    private void ButtonNumberDeleteClick()
    {
        btnClickSound.Play();
        // The display never becomes empty: "5" goes back to "0" and "123" becomes "12".
        if (txtAnswer.text.Length <= 1)
        {
            txtAnswer.text = "0";
        }else
        {
            txtAnswer.text = txtAnswer.text.Remove(txtAnswer.text.Length - 1);
        }
    }
    private void NumpadEvent(int idx)
    {
        btnClickSound.Play();
        if (cevapVerildi)
        {
            cevapVerildi = false;
            txtAnswer.text = string.Empty;
        } 
        // Example: "0" followed by 7 gives "7", and "12" followed by 3 gives "123".
        if (txtAnswer.text == "0")
        {
            txtAnswer.text = string.Empty;
        }
        txtAnswer.text += idx.ToString();
    }
    private void ButtonBackClick()
    {
        btnClickSound.Play();
        answerPanel.SetActive(false);
        Advert.ShowBanner();
    }
    private void ButtonNoClick()
    {
        btnClickSound.Play();
        exitPanel.SetActive(false);
        // The countdown restarts only when no other pausing panel is open, and the banner comes
        // back only when the answer panels are closed as well.
        if (!bildinPanel.activeInHierarchy && !bolumuAtlaPanel.activeInHierarchy && !haklarBittiPanel.activeInHierarchy && !internetYokPanel.activeInHierarchy)
        {
            isTimer = true;
            saniyeSound.UnPause();
            if (!answerPanel.activeInHierarchy && !bilemedinPanel.activeInHierarchy)
            {
                Advert.ShowBanner();
            }
        }
        // With haklarBittiPanel open, isTimer is turned back on so the refill countdown in Update
        // keeps running. The level timer itself is already at zero there.
        if (haklarBittiPanel.activeInHierarchy)
        {
            isTimer = true;
        }
    }
    private void ButtonYesClick()
    {
        // Levels are mapped to section scenes in blocks of 20. Because && binds tighter than ||,
        // the last test covers every value of 101 or more. A levelNo below 1 loads nothing.
        if (levelNo >= 1 && levelNo <= 20)
        {
            SceneManager.LoadScene("Sections1", LoadSceneMode.Single);
        }
        if (levelNo >= 21 && levelNo <= 40)
        {
            SceneManager.LoadScene("Sections2", LoadSceneMode.Single);
        }
        if (levelNo >= 41 && levelNo <= 60)
        {
            SceneManager.LoadScene("Sections3", LoadSceneMode.Single);
        }
        if (levelNo >= 61 && levelNo <= 80)
        {
            SceneManager.LoadScene("Sections4", LoadSceneMode.Single);
        }
        if (levelNo >= 81 && levelNo <= 100)
        {
            SceneManager.LoadScene("Sections5", LoadSceneMode.Single);
        }
        // burası 120. levela gelince 121.ler diğerlerini satırlar yoksa bölümleri yapamazsın
        if (levelNo >= 101 && levelNo <= 120 || levelNo > 120)
        {
            SceneManager.LoadScene("Sections6", LoadSceneMode.Single);
        }
    }
    private void ButtonNextClick()
    {
        // bölüm içeriden geçiliyorsa
        if (bolumCevabi != -1)
        {
            int sahneNo = Convert.ToInt32(levelName.Substring(5, levelName.Length - 5));
            sahneNo++;
            string sonrakiSahne = "Level";
            sonrakiSahne += sahneNo.ToString();
            if (sahneNo <= 120)
            {
                SceneManager.LoadScene(sonrakiSahne, LoadSceneMode.Single);
            }            
            return;
        }
        btnClickSound.Play();
        isTimer = false;
        saniyeSound.Pause();
        Advert.HideBanner();
        bolumuAtlaPanel.SetActive(true);
    }
    private void ButtonAnswerClick()
    {
        btnClickSound.Play();
        // An already solved level cannot be answered again.
        if (bolumCevabi == -1)
        {
            Advert.HideBanner();
            answerPanel.SetActive(true);
        }        
    }
    private void ButtonExitClick()
    {
        Advert.HideBanner();
        btnClickSound.Play();
        // An already solved level leaves without confirmation. Otherwise the countdown and its
        // sound pause while the exit panel is open.
        if (bolumCevabi != -1)
        {
            if (levelNo >= 1 && levelNo <= 20)
            {
                SceneManager.LoadScene("Sections1", LoadSceneMode.Single);
            }
            if (levelNo >= 21 && levelNo <= 40)
            {
                SceneManager.LoadScene("Sections2", LoadSceneMode.Single);
            }
            if (levelNo >= 41 && levelNo <= 60)
            {
                SceneManager.LoadScene("Sections3", LoadSceneMode.Single);
            }
            if (levelNo >= 61 && levelNo <= 80)
            {
                SceneManager.LoadScene("Sections4", LoadSceneMode.Single);
            }
            if (levelNo >= 81 && levelNo <= 100)
            {
                SceneManager.LoadScene("Sections5", LoadSceneMode.Single);
            }
            // burası 120. levela gelince 121.ler diğerlerini satırlar yoksa bölümleri yapamazsın
            if (levelNo >= 101 && levelNo <= 120 || levelNo > 120)
            {
                SceneManager.LoadScene("Sections6", LoadSceneMode.Single);
            }
        }
        else
        {
            isTimer = false;
            saniyeSound.Pause();
            exitPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Gates both the level countdown and the refill countdown in Update. Panels that pause the
    /// game set it to false.
    /// </summary>
    bool isTimer = true;
    void Update () {
        if (isTimer)
        {
            // The 0.05 margin catches the end of the countdown before it reaches exactly zero.
            if (timer.getTime() <= 0.05f)
            {
                if (ls.getLife() >= 1)
                {
                    // Wait sets isTimer to false before its first yield, so this branch starts one
                    // Wait per expiry and not one per frame.
                    Animator anim = health[ls.getLife() - 1].GetComponent<Animator>();
                    anim.SetTrigger("hakgitti");
                    StartCoroutine(Wait());
                }else
                {
                    Advert.HideBanner();
                    timer.setTime(0.0f);
                    int canDurumu = PlayerPrefs.GetInt("CanDoldurmaDurumu", 0);
                    // The wait start is stored only on the first frame with no lives left. The
                    // flag then keeps later frames from moving it forward.
                    if (canDurumu == 0)//ilk defa
                    {
                        PlayerPrefs.SetString("HealthWaitTime", DateTime.Now.ToString());
                        PlayerPrefs.SetInt("CanDoldurmaDurumu", 1);
                        canDoldurmaSuresi = 600.0f; // 10 dk birim saniye
                    }
                    haklarBittiPanel.SetActive(true);
                }
                txtTime.text = "00.00";
            }else
            {
                timer.updateTime();
                int sec = Convert.ToInt32(timer.getSeconds());
                
                // Only applies under 12 seconds. Second 10 plays the clip already set on
                // saniyeSound, and seconds 9 to 1 play saniyeClip[sec - 1]. Once sesKontrol is
                // set, no other clip starts until Wait clears it.
                if (timer.getTime() < 12.0f && sec == 10)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 9)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[8];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 8)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[7];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 7)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[6];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 6)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[5];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 5)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[4];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 4)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[3];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 3)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[2];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 2)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[1];
                        saniyeSound.Play();
                    }
                }
                else if (timer.getTime() < 12.0f && sec == 1)
                {
                    if (!sesKontrol)
                    {
                        sesKontrol = true;
                        saniyeSound.clip = saniyeClip[0];
                        saniyeSound.Play();
                    }   
                }
                txtTime.text = timer.getMinutes() + "." + timer.getSeconds();
            }
            
            // Runs only while isTimer is true, so a paused level also pauses the refill countdown.
            canDoldurmaSuresi -= Time.deltaTime;
            // Shown as minutes.seconds: 125.7 s gives "02.05".
            var minutes = Mathf.Floor(canDoldurmaSuresi / 60);
            var seconds = Mathf.Floor(canDoldurmaSuresi % 60);
            txtHealtTimeRemaining.text = minutes.ToString("00") + "." + seconds.ToString("00");
            
            // Restarts a full 10 minutes before HealthTimer, so lives keep coming one at a time
            // until they are full.
            if (canDoldurmaSuresi < 0.1f)
            {
                canDoldurmaSuresi = 600.0f; // 10 dk birim saniye
                HealthTimer();
            }
        }

        // reklam kontrolü ve reklam izle (bölümü geç) butonunun görünürlüğü
        if (!Advert.IsRewardedAdsAvailable())
        {
            btnWatchAd.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle butonu, video yok ise soluk görünsün
            btnWatchAdAndAddHealth.GetComponent<Image>().color = new Color32(255, 255, 255, 30);    // reklam izle (+1hak) butonu, video yok ise soluk görünsün
        }else
        {
            btnWatchAd.GetComponent<Image>().color = new Color32(255, 255, 255, 255);    // reklam izle butonu, video varsa opak olsun
            btnWatchAdAndAddHealth.GetComponent<Image>().color = new Color32(255, 255, 255, 255);    // reklam izle (+1hak) butonu, video varsa opak olsun
        }
        // android geri tuşu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The Android back key acts like the exit button.
            ButtonExitClick();
        }
    }
    IEnumerator Wait()
    {
        // Pauses Update for the 0.18 s the "hakgitti" animation runs before the slot is cleared.
        isTimer = false;
        yield return new WaitForSeconds(0.18f);
        health[ls.getLife() - 1].GetComponent<SpriteRenderer>().sprite = canYok;
        hakSound.Play();
        ls.lessLife();
        // With no lives left the timer is not reset, so the next Update goes into the branch that
        // shows haklarBittiPanel.
        if (ls.getLife() > 0)
        {
            timer.resetTimer();
        }
        sesKontrol = false;
        isTimer = true;
    }
    IEnumerator InterstitialAdWait()
    {
        yield return new WaitForSeconds(0.8f);
        Advert.ShowInterstitial();
    }
    private void UserHasBeenRewarded()
    {
        if (odul == "Bölümü geç")
        {
            levelNo++;
            PlayerPrefs.SetInt("Level", levelNo);
            PlayerPrefs.SetInt(levelName, cevap);
            SonrakiBolumeGec();
        }
        if (odul == "Can ekle")
        {
            haklarBittiPanel.SetActive(false);
            // Fills the slot at index getLife(), the first empty one. Setting CanDoldurmaDurumu to
            // 0 makes Update store a new wait start the next time lives run out.
            health[ls.getLife()].GetComponent<SpriteRenderer>().sprite = canVar;
            ls.addLife();
            timer.resetTimer();
            PlayerPrefs.SetInt("CanDoldurmaDurumu", 0);
            Advert.ShowBanner();
        }
        // Cleared so a later reward event cannot repeat this reward.
        odul = string.Empty;
    }
    private void UserHasBeenInterstitialClosed()
    {
        if (cikisReklami)
        {
            Application.Quit();
        }
    }
    private void OnDestroy()
    {
        // Saves lives, timer and time so the next scene, or the next launch, can go on from them.
        ls.saveLife();
        timer.saveTime();
        td.SaveCurrentTime();
        Advert.HideBanner();
        // Without removing the handlers, the static events would keep calling this destroyed
        // component after the scene unloads.
        Advert.OnInterstitialCompleted -= UserHasBeenInterstitialClosed;
        Advert.OnRewardedCompleted -= UserHasBeenRewarded;
    }
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            //on application pause
            ls.saveLife();
            timer.saveTime();
            td.SaveCurrentTime();
        }
    }   
    /// <summary>
    /// When focus returns, the refill countdown is computed again from the stored time, and lives
    /// earned while the app was away are added.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        // eğer focus yeni atıldıysa 
        if (focus)
        {
            DebugMessage("OnFocus çağrıldı");
            CanDoldurmaSuresiniHesapla();
            CanDurumunuIsle();
            
        }
    }
    /// <summary>
    /// Logs only when debugMode is true, which the field sets to false.
    /// </summary>
    private void DebugMessage(System.Object message)
    {
        if (debugMode)
        {
            Debug.Log(message); 
        }      
    }
}
