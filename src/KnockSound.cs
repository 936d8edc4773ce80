/*
 * Works like the doll trigger but with the layers swapped. An Enemy on layer 9 becomes scared,
 * while one on layer 10 becomes suspicious and costs 0.1 of the shared meter. Each state ends
 * through its own timer coroutine.
 */
using UnityEngine;

public class KnockSound : MonoBehaviour
{
    public GameManager gm;
    Scared scaredScript;
    Suspicious suspiciousScript;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            scaredScript = other.GetComponent<Scared>();
            suspiciousScript = other.GetComponent<Suspicious>();
            if (other.gameObject.layer == 9)
            {
                scaredScript.isScared = true;
                scaredScript.StartCoroutine("NotScaredAnymore");
            }
            if (other.gameObject.layer == 10)
            {
                suspiciousScript.isSuspicious = true;
                suspiciousScript.StartCoroutine("NotSuspiciousAnymore");
                gm.fillAmount -= 0.1f;
            }
        }
    }
}
