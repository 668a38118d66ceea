using UnityEngine;

/// <summary>
/// Carries DestroyObject so an effect object can remove itself when it is called by name.
/// </summary>
public class VFX_Controller : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
