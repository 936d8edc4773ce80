/*
 * Keeps an enemy frozen while it is scared. Every frame it disables Patrol, ChangeRooms and
 * Suspicious and shows the icon, then enables Patrol and ChangeRooms again once isScared clears.
 * Suspicious is enabled again only by NotScaredAnymore, which the doll and knock triggers start by
 * name after setting isScared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scared: MonoBehaviour
{
    Patrol patrolScript;
    ChangeRooms changeRoomsScript;
    Suspicious suspiciousScript;
    public GameObject scaredIcon;
    public float vulnerableTime;
    public bool isScared;

    // Start is called before the first frame update
    void Start()
    {
        patrolScript = GetComponent<Patrol>();
        changeRoomsScript = GetComponent<ChangeRooms>();
        suspiciousScript = GetComponent<Suspicious>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isScared == true)
        {
            patrolScript.enabled = false;
            changeRoomsScript.enabled = false;
            scaredIcon.SetActive(true);
            suspiciousScript.enabled = false;
        }
        else if (isScared == false)
        {
            patrolScript.enabled = true;
            changeRoomsScript.enabled = true;
            scaredIcon.SetActive(false);
        }
    }

    IEnumerator NotScaredAnymore()
    {
        // vulnerableTime sets how long the scare lasts before the flag clears and Suspicious is
        // enabled again.
        yield return new WaitForSeconds(vulnerableTime);
        isScared = false;
        suspiciousScript.enabled = true;
    }
}
