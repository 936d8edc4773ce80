using UnityEngine;

public class TriggerKnock : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        // Knocking starts off and is on only while the player is inside this trigger. Leaving any
        // such trigger turns it off.
        player.GetComponent<Knocking>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player.GetComponent<Knocking>().enabled = true;

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player.GetComponent<Knocking>().enabled = false;

        }
    }
}
