/*
 * Loads a roaming tour and shows its scenes. Start requests a prefab named after the last segment
 * of download_url. OnAssetLoaded takes the RoamingDB from that prefab, attaches its state machine
 * and calls Init, which caches the panorama renderer and loads scene 1. LoadBySceneId fades out
 * for scenes other than 1, points the camera, starts the audio, waits for the panorama texture,
 * fades back in and clones the scene's hotspots from a template. OnDisable removes the text
 * instance and the hotspots.
 */
using System;


using System.Collections;

using System.Collections.Generic;




using UnityEngine;

using Horizon.Resource;

using ICode;



/// <summary>

/// 环视

/// </summary>

public class RoamingStart : MonoBehaviour

{

    private string ImgUrl;

    private string AudioUrl;



    private Renderer m_AroundRenderer;



    [SerializeField]

    GameObject m_HotSpot;



    [SerializeField]

    GameObject HotSpotShowText;



    public static RoamingStart Instance;



    public string download_url;



    public string RootPath = string.Empty;



    private RoamingDB _RoamingDbEntity;



    private ResMgr _resMgr 

    {

        get { return App.ResMgr; }

    }



    private void Awake()

    {

        Instance = this;

    }



    private void Start()

    {

        // GetTagbundle also rewrites download_url, so a value like a/b/tour.zip is requested as
        // tour.prefab.
        this._resMgr.GetAssetAsync(this.GetTagbundle() + ".prefab",new AssetLoadListener(this, "OnAssetLoaded"));

        // The serialized field is replaced by a fresh copy of PicturePlayView's text object, which
        // OnDisable destroys.
        HotSpotShowText = Instantiate(PicturePlayView.Instance.HotSpotShowText) as GameObject;     

        HotSpotShowText.SetActive(true);



        // This is the template itself, not a copy; each hotspot is cloned from it.
        m_HotSpot = PicturePlayView.Instance.m_HotSpot;

    }



    private void OnAssetLoaded(string name, AssetRef assetRef, int error)

    {

        // With no asset, only a log line is written: Init never runs and no scene loads.
        if (assetRef != null && assetRef.Asset!=null)

        {

            GameObject RoamingDbPrefab = assetRef.Asset as GameObject;

            _RoamingDbEntity = RoamingDbPrefab.GetComponent<RoamingDB>();



            // AddBehaviour starts the machine; enableOnStart false keeps a re-enable from restarting it.
            FsmUtility.AddBehaviour(gameObject, _RoamingDbEntity.m_StateMachine).enableOnStart = false;



            Init();

        }

        else

        {

            Debug.Log("Asset Is Null");

        }

    }



    private void Init()

    {

        DebugHelper.Log("-----_RoamingDbEntity------" + _RoamingDbEntity.BFScenes.SceneName);

        //加载进度的渐变特效

        m_AroundRenderer = PicturePlayView.Instance.PlayEnvironment.GetComponent<Renderer>();



        // Scene 1 is loaded first, and id 1 is also what skips both fades in LoadBySceneId.
        Loading(1);      

    }



    //获得当前场景的bundle名

    private string GetTagbundle()

    {

        string[] strs = download_url.Split('/');

        download_url = strs[strs.Length - 1].ToString();

        return download_url = download_url.Replace(".zip", string.Empty);

    }



    public void Loading(int id)

    {

        StartCoroutine(LoadBySceneId(id));

    }



    /// <summary>

    /// 根据场景Id获得本场景的信息

    /// </summary>

    /// <param name="_id">场景Id</param>

    public IEnumerator LoadBySceneId(int _id)

    {

        m_HotSpot.GetComponent<HotSpotSetting>().DistoryHotSpot();

        ImgUrl = "file://" + RootPath + "/panos";



        AudioUrl = "file://" + RootPath + "/audios";



        // An id missing from the tour yields null here, and the next line throws.
        bftourScene m_Scene = _RoamingDbEntity.GetSence(_id);

        Vector3 view = m_Scene.view;



        if (_id != 1)

        {

            DebugHelper.Log("————————LoadingScene+" + _id);

            yield return StartCoroutine(GradientEffect_WhitetoBlack(0.5f, true));

        }



        //设置主相机的视角

        HeadRaycast.Instance.GetMainCameraView(view.y);



        AudioUrl = AudioUrl + "/" + m_Scene.mediaUrl;

        DebugHelper.Log("-----------AudioUrl" + AudioUrl);

        // Not awaited, so the audio loads alongside the panorama texture.
        StartCoroutine(PicturePlayView.Instance.LoadAssetsSetting(AudioUrl, PicturePlayView.AssetType.TypeAudio));



        //判断图片的类型

        if (m_Scene.image.cube.url != string.Empty)

        {

            // Cube is checked before sphere, so a scene with both URLs uses the sphere one; with
            // neither, ImgUrl stays the panos folder. The image type field is not read.
            ImgUrl = "file://" + RootPath + "/panos" + "/" + m_Scene.image.cube.url; 

        }



        if (m_Scene.image.sphere.url != string.Empty)

        {

            ImgUrl = "file://" + RootPath + "/panos" + "/" + m_Scene.image.sphere.url; 

        }

           

        DebugHelper.Log("-----------ImgUrl" + ImgUrl);

        yield return StartCoroutine(PicturePlayView.Instance.LoadAssetsSetting(ImgUrl, PicturePlayView.AssetType.TypeAroundTexture));

        //防止图像未加载时进度条渐变

        if (_id != 1)

        {

            // The one-second fade back in is not awaited, so hotspots are created while it plays.
            StartCoroutine(GradientEffect_WhitetoBlack(1, false));

        }



        //遍历该场景下所有热点信息，并进行实例化

        bftourSceneHotspot[] HotSpots = m_Scene.hotspot;



        for (int i = 0; i < HotSpots.Length; i++)

        {

            Vector3 m_position = HotSpots[i].position;

            Vector3 m_rotationEuler = HotSpots[i].rotation;

            int m_NextSenceId = HotSpots[i].nextSceneId;

            string m_ShowText = HotSpots[i].showText;



            GameObject go = Instantiate(m_HotSpot) as GameObject;

            go.SetActive(true);

            // Each clone is placed with its position, rotation and index as a string, then given
            // its next scene id and its text.
            go.GetComponent<HotSpotSetting>().InstantialToScene(m_position, m_rotationEuler, i.ToString());

            go.GetComponent<HotSpotSetting>().m_NextSenceId = m_NextSenceId;

            go.GetComponent<HotSpotSetting>().m_ShowText = m_ShowText;

        }





    }



    // 进度加载界面的渐变效果：白-黑

    /**************************************************/

	/* 渐变特效，场景进度

	 * >> 具有两个参数用于外部调用传参

	 * ==> GradientLerpTime：渐变完成的时间

	 * ==> GradientLerp:渐变方向：白-->黑或黑-->白

	  ************************************************/

    public IEnumerator GradientEffect_WhitetoBlack(float GradientLerpTime = 1, bool GradientLerp = true)

    {

        //场景进度

        float GradientTime = 0;

        float deltaTime = 0.01f;

        while (GradientTime < 1)

        {

            //属性设置完成渐变的速度： a=1/s  a代表渐变完成的数值 s代表渐变完成的时间(s)

            yield return new WaitForSeconds(deltaTime);

            // Each step adds 0.01 / GradientLerpTime: with 0.5 that is 0.02, about 50 waits.
            // WaitForSeconds resumes no sooner than the next frame, so at 60 frames a second the
            // fade takes about 0.83 seconds. Color.Lerp clamps any overshoot past 1.
            GradientTime += 1 / GradientLerpTime * deltaTime;

            if (GradientLerp)

            {

                m_AroundRenderer.material.color = Color.Lerp(Color.white, Color.black, GradientTime);

            }

            else

            {

                m_AroundRenderer.material.color = Color.Lerp(Color.black, Color.white, GradientTime);

            }

        }

    }



    public void OnDisable()

    {

        //禁用时删除提示文字及热点

        HotSpotShowText.GetComponent<SetHotSpotShowText>().DeleteItSelf();

        m_HotSpot.GetComponent<HotSpotSetting>().DistoryHotSpot();

    }



}
