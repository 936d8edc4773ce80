/*
 * When an Enemy enters this room's trigger, its Patrol destinations are replaced with this room's
 * array, so Patrol's indices point into this array.
 */
using UnityEngine;

public class Rooms : MonoBehaviour
{
    public Transform[] destinations;
    public Transform roomCenter;
    Patrol patrolScript;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            patrolScript = other.gameObject.GetComponent<Patrol>();
            patrolScript.destinations = destinations;
        }
    }
}
