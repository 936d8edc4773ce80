/*
 * Switches the player between ghost, doll and bear forms. Touching a Doll- or Bear-tagged trigger
 * changes the sprite, turns on DollRadius, hides the outline and plays the poof sound. BackToGhost
 * undoes all of that DollTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PosessPower : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public GameObject outline;
    public Sprite GhostSprite;
    public Sprite DollSprite;
    public Sprite BearSprite;
    public GameObject DollRadius;
    AudioSource audioSource;
    public AudioClip poof;
    public float DollTime;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The spriteRenderer assigned in the inspector is replaced here by this object's own
        // renderer.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Doll"))
        {
            spriteRenderer.sprite = DollSprite;
            DollRadius.SetActive(true);
            outline.SetActive(false);
            audioSource.PlayOneShot(poof);
            // Each touch restarts the timer, so the ghost is restored DollTime after the last touch.
            StopCoroutine("BackToGhost");
            StartCoroutine("BackToGhost");
        }
        else if (collision.CompareTag("Bear"))
        {
            spriteRenderer.sprite = BearSprite;
            DollRadius.SetActive(true);
            outline.SetActive(false);
            audioSource.PlayOneShot(poof);
            // Stopping by name works because every start of this coroutine in this class also uses
            // its name.
            StopCoroutine("BackToGhost");
            StartCoroutine("BackToGhost");
        }
    }

    /// <summary>
    /// The doll and bear forms share DollRadius, so both give the same radius.
    /// </summary>
    IEnumerator BackToGhost()
    {
        yield return new WaitForSeconds(DollTime);
        spriteRenderer.sprite = GhostSprite;
        DollRadius.SetActive(false);
        outline.SetActive(true);
        audioSource.PlayOneShot(poof);
    }
}
