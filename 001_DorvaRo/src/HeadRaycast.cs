/*
 * Casts the head's gaze ray each frame and exposes the nearest object hit as curHitObj, or null on
 * a miss, through the static Instance. Awake finds the head object by name and Start reads its
 * gaze component, so Update needs both to have run. GetMainCameraView sets the camera root's yaw.
 */
using UnityEngine;
public class HeadRaycast : MonoBehaviour {
    public static HeadRaycast Instance;

    [HideInInspector]
    public GameObject curHitObj;
    
    [HideInInspector]
    private Ray theGaze;

    [HideInInspector]
    public GameObject m_MojingHead;

    RaycastHit hit;

    public MojingVRHead m_MojingVRHead;
    public GameObject m_MainCamera_Head;

    private void Awake()
    {
        Instance = this;
        m_MojingHead = GameObject.Find("MojingVrHead");
        if (m_MojingHead==null)
        {
            // Fallback lookup by hierarchy path when the plain name lookup finds nothing.
            m_MojingHead = GameObject.Find("MojingMain/MojingVrHead");
        }
        m_MainCamera_Head = CenterCross.Instance.GetHead().gameObject;
    }
    // Use this for initialization
    void Start () {
        m_MojingVRHead = m_MojingHead.GetComponent<MojingVRHead>();
    }

    public void GetMainCameraView(float view)
    {
        // Sets the root, not the head, so the whole rig turns; pitch and roll become 0 and only
        // yaw is kept, e.g. view 90 gives (0, 90, 0).
        m_MainCamera_Head.transform.root.transform.eulerAngles = new Vector3(0,0,0);
        m_MainCamera_Head.transform.root.transform.eulerAngles = new Vector3(0, view, 0);
    }

     //Update is called once per frame
     void Update () {
        RayCast();
	}

    private void RayCast()
    {
        theGaze = m_MojingVRHead.Gaze;
        if(Physics.Raycast(theGaze, out hit))
        {
            curHitObj = hit.collider.gameObject;
        }
        else
        {
            curHitObj = null;
        }
    }
}
