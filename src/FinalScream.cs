/*
 * Lets the player scream at a scared enemy to fill the shared meter. While a scared Enemy stays
 * inside the trigger, canScream is kept true. A Fire2 press then plays the scream, adds 0.2 to
 * GameManager.fillAmount and starts a cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalScream : MonoBehaviour
{
    public GameManager gm;
    public AudioSource audioSource;
    public AudioClip screamSound, kidScream;
    Scared scaredScript;
    public bool canScream, screamed;

    // Update is called once per frame
    void Update()
    {
        if (canScream && Input.GetButtonDown("Fire2") && screamed == false)
        {
            screamed = true;
            ScareKid();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            scaredScript = other.gameObject.GetComponent<Scared>();
            if(scaredScript.isScared == true)
            {
                if(screamed == false)
                {
                    canScream = true;
                }
                else
                {
                    canScream = false;
                }
                
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            // Any Enemy leaving clears canScream, even if a scared one is still inside; the next
            // stay callback sets it again.
            canScream = false;
        }
    }
    void ScareKid()
    {
        //play sound
        //fill meter
        audioSource.PlayOneShot(screamSound);
        gm.fillAmount += 0.2f;
        StartCoroutine("ScreamCooldown");
    }

    IEnumerator ScreamCooldown()
    {
        // The enemy's scream follows 0.1 s after the player's, and screamed clears 2 s after that,
        // so screams are at least 2.1 s apart.
        yield return new WaitForSeconds(0.1f);
        audioSource.PlayOneShot(kidScream);
        yield return new WaitForSeconds(2f);
        screamed = false;
    }
}
