/*
 * Walks an enemy between randomly chosen spots in its current room. Each arrival stops movement,
 * rolls a new spot number, adds one to spotsChecked and waits enemyStats.waitTime before moving
 * again. ChangeRooms reads spotsChecked and the room flags to move the enemy to another room. The
 * room flag decides which block of five destinations the spot number picks from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public Stats enemyStats;
    
    [System.Serializable]
    public struct Stats
    {
        public float speed;
        public float waitTime;
    }

    public Transform[] destinations;
    public Transform currentDestination;
    /// <summary>
    /// The spot number comes from Random.Range with these int bounds, where the upper bound is
    /// excluded; destinationMax is also the spotsChecked count at which ChangeRooms starts a room
    /// change.
    /// </summary>
    public int destinationMax, destinationMin;
    public int spotsChecked;
    int number;
    public bool patrolling;
    /// <summary>
    /// One flag per room; if more than one is true, the block for the highest room runs last and
    /// its choice wins.
    /// </summary>
    public bool[] room;

    // Start is called before the first frame update
    void Start()
    {
        currentDestination = destinations[0];
        spotsChecked = 0;
        number = Random.Range(destinationMin, destinationMax);
    }

    // Update is called once per frame
    void Update()
    {
        if (patrolling == true)
        {
            transform.position = Vector2.MoveTowards(transform.position, currentDestination.transform.position, enemyStats.speed * Time.deltaTime);

            // On arrival within 0.01 units, patrolling is cleared first so this branch runs once
            // per spot; Pause turns patrolling back on.
            if (Vector2.Distance(transform.position, currentDestination.position) < 0.01f)
            {
                patrolling = false;
                number = Random.Range(destinationMin, destinationMax);
                spotsChecked++;
                StartCoroutine("Pause");
            }
        }

        if (room[0] == true)
        {
            if (number == 1)
            {
                currentDestination = destinations[0];
            }
            if (number == 2)
            {
                currentDestination = destinations[1];
            }
            if (number == 3)
            {
                currentDestination = destinations[2];
            }
            if (number == 4)
            {
                currentDestination = destinations[3];
            }
            if (number == 5)
            {
                currentDestination = destinations[4];
            }
        }

        // Room 1 maps spot numbers 1 to 5 onto destinations[5] to [9]; for example, number 3 picks
        // destinations[7]. Numbers outside 1 to 5 leave the destination unchanged.
        if (room[1] == true)
        {
            if (number == 1)
            {
                currentDestination = destinations[5];
            }
            if (number == 2)
            {
                currentDestination = destinations[6];
            }
            if (number == 3)
            {
                currentDestination = destinations[7];
            }
            if (number == 4)
            {
                currentDestination = destinations[8];
            }
            if (number == 5)
            {
                currentDestination = destinations[9];
            }
        }

        if (room[2] == true)
        {
            if (number == 1)
            {
                currentDestination = destinations[10];
            }
            if (number == 2)
            {
                currentDestination = destinations[11];
            }
            if (number == 3)
            {
                currentDestination = destinations[12];
            }
            if (number == 4)
            {
                currentDestination = destinations[13];
            }
            if (number == 5)
            {
                currentDestination = destinations[14];
            }
        }
    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(enemyStats.waitTime);
        patrolling = true;
    }
}
