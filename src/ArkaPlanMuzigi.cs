/*
 * Keeps one background music object alive across scenes and plays its AudioSource when the stored
 * SoundStatus is 0. Awake claims the static slot or destroys duplicates; each scene load either
 * fades out and releases the kept object for a Level scene with no stored stars, or leaves it
 * playing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ArkaPlanMuzigi : MonoBehaviour
{

    public static ArkaPlanMuzigi obje = null;

    int soundStatus;

    void Awake()
    {
        // SoundStatus defaults to 0, so music plays when no setting is saved.
        soundStatus = PlayerPrefs.GetInt("SoundStatus", 0);
        if (obje == null)
        {
            obje = this;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                if (soundStatus == 0)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }

            }
            else {
                if (soundStatus == 0)
                {
                    StartSound();
                }
            }

            DontDestroyOnLoad(this);
        }
        else if (this != obje)
        {
            Destroy(gameObject);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        string KeyName = SceneManager.GetActiveScene().name;

        int stars = PlayerPrefs.GetInt(KeyName, -1);
        // Only the first five characters are compared, so a scene named "Level12" matches "Level".
        KeyName = KeyName.Substring(0, 5);
        if (KeyName == "Level" && stars == -1)
        {
            StartCoroutine("FadeSoundAndDestroy");
        }
        else
        {
            if (this != obje)
            {
                if (soundStatus == 0 && !obje.GetComponent<AudioSource>().isPlaying)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }
        }


    }

    public void StopSound()
    {
        gameObject.GetComponent<AudioSource>().Stop();
    }

    public void StartSound()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }

    IEnumerator PlaySoundWaitForSecond()
    {
        yield return new WaitForSeconds(3.1f);
        gameObject.GetComponent<AudioSource>().Play();
    }

    IEnumerator FadeSoundAndDestroy()
    {

        float time = 1.0f;

        while (time > 0)
        {
            yield return null;
            time = time - Time.deltaTime;
            // Volume follows the remaining time, for example 0.75 after a quarter second, reaching
            // silence after one second.
            gameObject.GetComponent<AudioSource>().volume = time / 1.0f;

        }    
       
        // Clearing the slot first lets the next scene's music object claim it in Awake.
        obje = null;
        Destroy(gameObject);
    }
}
