/*
 * Works like Scared, but for suspicion. While isSuspicious is set, Patrol, ChangeRooms and Scared
 * are disabled every frame and the icon shows. Clearing it enables Patrol and ChangeRooms again,
 * and NotSuspiciousAnymore enables Scared again after susTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Suspicious : MonoBehaviour
{
    Patrol patrolScript;
    ChangeRooms changeRoomsScript;
    Scared scaredScript;
    public GameObject suspiciousIcon;
    public GameManager gm;
    public float susTime;
    public bool isSuspicious;

    // Start is called before the first frame update
    void Start()
    {
        patrolScript = GetComponent<Patrol>();
        changeRoomsScript = GetComponent<ChangeRooms>();
        scaredScript = GetComponent<Scared>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isSuspicious == true)
        {
            patrolScript.enabled = false;
            changeRoomsScript.enabled = false;
            suspiciousIcon.SetActive(true);
            scaredScript.enabled = false;
        }
        else if (isSuspicious == false)
        {
            patrolScript.enabled = true;
            changeRoomsScript.enabled = true;
            suspiciousIcon.SetActive(false);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Bumping the player costs 0.1 of the meter once; the isSuspicious check blocks repeat
        // deductions until the timer ends, and a scared enemy ignores the contact.
        if (other.gameObject.tag == "Player" && scaredScript.isScared == false && isSuspicious == false)
        {
            isSuspicious = true;
            gm.fillAmount -= 0.1f;
            StartCoroutine("NotSuspiciousAnymore");
        }
    }

    /// <summary>
    /// Started by name here and by the doll and knock triggers.
    /// </summary>
    IEnumerator NotSuspiciousAnymore()
    {
        yield return new WaitForSeconds(susTime);
        isSuspicious = false;
        scaredScript.enabled = true;
    }
}
