using UnityEngine;

/// <summary>
/// Component with empty Start and Update. Attaching it has no effect.
/// </summary>
public class VideoControler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
