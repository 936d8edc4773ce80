/*
 * Holds the shared meter value that the scare and suspicion scripts add to and subtract from, and
 * copies it into a UI image every frame. It also ends the round. At 0 or below it shows the lose
 * screen and plays the lose sound. At 1 or above it shows the win screen. Either way, gameScene
 * reloads 2 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    public KeyCode Quit;
    AudioSource audioSource;
    public AudioClip loseSound;
    public string gameScene;

    public GameObject winScreen;
    public GameObject loseScreen;

    /// <summary>
    /// For example, starting at 0.5, three final screams of +0.2 reach about 1.1, which wins.
    /// </summary>
    public float fillAmount;
    public Image meter;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        meterBar();
        // Each end acts once: its screen stays on until the scene reloads.
        if (fillAmount <= 0f && !loseScreen.activeSelf)
        {
            GameOver();
        }

        if (fillAmount >= 1f && !winScreen.activeSelf)
        {
            Win();
        }

        if (Input.GetKey(Quit))
        {
            Application.Quit();
        }
    }

    void meterBar()
    {
        meter.fillAmount = fillAmount;
    }

    void Win()
    {
        winScreen.SetActive(true);
        StartCoroutine("StartOver");
    }

    void GameOver()
    {
        //audio stuff
        loseScreen.SetActive(true);
        audioSource.PlayOneShot(loseSound);
        
        StartCoroutine("StartOver");
    }

    float Map(float Value, float inMin, float inMax, float outMin, float outMax)
    {
        return (Value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }

    IEnumerator StartOver()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(gameScene);
    }
}
