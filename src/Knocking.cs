using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fire1 knocks while this is enabled. TriggerKnock enables it only while the player is inside a
/// knock spot, and Pushover calls Knock even while it is disabled.
/// </summary>
public class Knocking : MonoBehaviour
{
    // Set in the inspector rather than in Start, because Pushover may knock before this has started.
    public AudioSource audioSource;
    public AudioClip knockSound;
    public GameObject knockRadius;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Knock();
        }
    }

    public void Knock()
    {
        audioSource.PlayOneShot(knockSound);
        // The radius is shown only for a moment, so each knock is a new trigger entry for the kids.
        knockRadius.SetActive(true);
        StartCoroutine("HideKnockRadius");
    }

    IEnumerator HideKnockRadius()
    {
        yield return new WaitForSeconds(0.1f);
        knockRadius.SetActive(false);
    }
}
