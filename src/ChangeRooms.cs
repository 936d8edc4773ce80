/*
 * Moves an enemy from room to room once it has checked enough spots, sharing state with the Patrol
 * component on the same object. When Patrol's spotsChecked reaches destinationMax, patrolling
 * stops and the enemy walks to the current room's door. It then clears that room flag and walks to
 * the next room's area. On arrival the new room flag is set, patrolling resumes and spotsChecked
 * resets to 0, which ends the change. Room 0 leads to room 1, room 1 to room 2, and room 2 back to
 * room 1.
 */
using UnityEngine;

public class ChangeRooms : MonoBehaviour
{
    Patrol patrolScript;

    /// <summary>
    /// Indexed by room number: doors[i] is the exit of room i and areas[i] is where the enemy ends
    /// up when entering room i, so both arrays need at least three elements.
    /// </summary>
    public Transform[] doors;
    public Transform[] areas;
    public bool[] leaveRoom;
    public bool[] enterRoom;
    // Start is called before the first frame update
    void Start()
    {
        patrolScript = GetComponent<Patrol>();

    }

    // Update is called once per frame
    void Update()
    {
        // The whole change runs only while this holds; resetting spotsChecked to 0 on arrival is
        // what stops it.
        if (patrolScript.spotsChecked >= patrolScript.destinationMax)
        {
            patrolScript.patrolling = false;

            // room[i] stays true until its door is reached, so leaveRoom[i] is set again every
            // frame until then.
            if (patrolScript.room[0] == true)
            {
                leaveRoom[0] = true;
            }
            if (patrolScript.room[1] == true)
            {
                leaveRoom[1] = true;
            }
            if (patrolScript.room[2] == true)
            {
                leaveRoom[2] = true;
            }
            if (leaveRoom[0] == true)
            {
                transform.position = Vector2.MoveTowards(transform.position, doors[0].transform.position, patrolScript.enemyStats.speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, doors[0].transform.position) < 0.01f)
                {
                    leaveRoom[0] = false;
                    enterRoom[1] = true;
                    patrolScript.room[0] = false;
                }

            }
            if (leaveRoom[1] == true)
            {
                transform.position = Vector2.MoveTowards(transform.position, doors[1].transform.position, patrolScript.enemyStats.speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, doors[1].transform.position) < 0.01f)
                {
                    leaveRoom[1] = false;
                    enterRoom[2] = true;
                    patrolScript.room[1] = false;
                }
            }
            if (leaveRoom[2] == true)
            {
                transform.position = Vector2.MoveTowards(transform.position, doors[2].transform.position, patrolScript.enemyStats.speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, doors[2].transform.position) < 0.01f)
                {
                    leaveRoom[2] = false;
                    enterRoom[1] = true;
                    patrolScript.room[2] = false;
                }
            }

            // For example, leaving room 0 sets enterRoom[1], so the enemy walks to areas[1]; there
            // room[1] becomes true and Patrol starts choosing from its room-1 destinations.
            if (enterRoom[1] == true)
            {
                transform.position = Vector2.MoveTowards(transform.position, areas[1].transform.position, patrolScript.enemyStats.speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, areas[1].transform.position) < 0.01f)
                {
                    enterRoom[1] = false;
                    patrolScript.room[1] = true;
                    patrolScript.patrolling = true;
                    patrolScript.spotsChecked = 0;

                }
            }
            if (enterRoom[2] == true)
            {
                transform.position = Vector2.MoveTowards(transform.position, areas[2].transform.position, patrolScript.enemyStats.speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, areas[2].transform.position) < 0.01f)
                {
                    enterRoom[2] = false;
                    patrolScript.room[2] = true;
                    patrolScript.patrolling = true;
                    patrolScript.spotsChecked = 0;

                }
            }

        }
    }
}
