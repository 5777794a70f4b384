using UnityEngine;

using UnityEngine.UI;



//设置提示文字 跟随 main Camera 的旋转而旋转方向

public class SetHotSpotShowText : MonoBehaviour {



    private Transform m_MainCamera;



    public GameObject m_ShowText;



    private HotSpotSetting m_HS;



    private GameObject go;



    Vector3 tp;



    // Use this for initialization

    void Start () {

        m_MainCamera = HeadRaycast.Instance.m_MojingHead.transform; 

        if (m_MainCamera != null)

        {

            transform.SetParent(m_MainCamera.transform, false);

        }

        // The position is read after reparenting, so it is the rest offset that FlipScreen later
        // rotates.
        tp = transform.localPosition;

    }



    //在mWorld中屏幕跟随视角旋转的自转

    void Update()

    {

        go = HeadRaycast.Instance.curHitObj;

        // Runs every frame: a hit on a "HotSpot"-tagged object shows its text, and any other hit
        // restores that object's normal texture if it has a HotSpotSetting.
        if (HeadRaycast.Instance.curHitObj!=null)

        {

            if (HeadRaycast.Instance.curHitObj.CompareTag("HotSpot"))

            {

                SetHotSpot(true);

            }

            else

            {

                SetHotSpot(false);

            }

        }

        else

        {

            // Passing false for _tag skips reading go, which is null with no hit; the last hovered
            // hotspot is still restored through m_HS.
            SetHotSpot(false,false);          

        }

        //设置提示文字与摄像机的同向旋转

        if (HeadRaycast.Instance.m_MojingHead==null)

        {

            return;

        }       

        this.FlipScreen(HeadRaycast.Instance.m_MojingVRHead, this.transform, tp);

	}



    public void FlipScreen(MojingVRHead mMvr, Transform mTargert, Vector3 TargetP)

    {

        float headRollDeg = mMvr.transform.localEulerAngles.z;

        // Counter-rotating by the head's roll keeps the text upright while the head tilts.
        mTargert.transform.localEulerAngles = new Vector3(0, 0, -headRollDeg);



        // The z roll is in degrees and Mathf.Deg2Rad converts it to radians; TargetP.y is swung
        // around the view axis, so a 90 degree roll moves (0, y) to (y, 0).
        mTargert.transform.localPosition = new Vector3(Mathf.Sin(headRollDeg * Mathf.Deg2Rad) * TargetP.y, Mathf.Cos(headRollDeg * Mathf.Deg2Rad) * TargetP.y, TargetP.z);

    }



    public void DeleteItSelf()

    {

        DestroyImmediate(gameObject);

    }



    //设置热点热点提示文字

    void SetHotSpot(bool _isHover,bool _tag=true)

    {

        if (_isHover)

        {

            // Assumes every object tagged "HotSpot" carries a HotSpotSetting.
            m_HS = go.GetComponent<HotSpotSetting>();

            m_HS.SetHotSpotTexture(m_HS.m_HotSpotHover);

            m_HS.SharderSetting(false);

            m_ShowText.GetComponentInChildren<Text>(true).text = m_HS.m_ShowText;

            m_ShowText.SetActive(true);

        }

        else

        {

            m_ShowText.SetActive(false);

            if (m_HS != null)
            {
                m_HS.SetHotSpotTexture(m_HS.m_HotSpotNormal);
                m_HS.SharderSetting(true);
                m_HS = null;
            }

            if (_tag)

            {

                // Objects hit without a HotSpotSetting are ignored so that non-hotspot hits don't
                // throw.
                if (go.GetComponent<HotSpotSetting>()==null)

                {

                    return;

                }

                m_HS= go.GetComponent<HotSpotSetting>();

                m_HS.SetHotSpotTexture(m_HS.m_HotSpotNormal);

                m_HS.SharderSetting(true);



            }





        }











    }



}
