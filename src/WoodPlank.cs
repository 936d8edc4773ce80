using UnityEngine;

/// <summary>
/// Carries no state or behaviour, so adding it changes nothing at run time.
/// </summary>
public class WoodPlank : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
