/*
 * Switches a prop between two sprites on each Fire1 press, calling Knock on the Knocking script
 * and playing the break sound every time. TriggerPushover enables this component only while the
 * player is inside its trigger.
 */
using UnityEngine;

public class Pushover : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip Break;
    public Knocking knockingScript;
    public SpriteRenderer spriteRenderer;
    public Sprite Open;
    public Sprite Closed;
    public GameObject knockRadius;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // Any sprite other than Open, including the one it starts with, switches to Open.
            if (spriteRenderer.sprite != Open)
            {
                knockingScript.Knock();
                audioSource.PlayOneShot(Break);
                spriteRenderer.sprite = Open;
            }
            else
            {
                knockingScript.Knock();
                audioSource.PlayOneShot(Break);
                spriteRenderer.sprite = Closed;
            }
        }
    }
}
