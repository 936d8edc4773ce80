/*
 * When an object tagged Enemy touches this trigger, it gets a timed state based on its layer. On
 * layer 9 it becomes suspicious and the shared meter drops by 0.1; on layer 10 it becomes scared.
 */
using UnityEngine;

public class DollScare : MonoBehaviour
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
                suspiciousScript.isSuspicious = true;
                suspiciousScript.StartCoroutine("NotSuspiciousAnymore");
                gm.fillAmount -= 0.1f;
            }
            if (other.gameObject.layer == 10)
            {
                scaredScript.isScared = true;
                scaredScript.StartCoroutine("NotScaredAnymore");
            }
        }
    }
}
