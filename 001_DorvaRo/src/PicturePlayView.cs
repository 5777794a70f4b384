/*
 * View that plays either a single panorama (NormalPlay) or a roaming tour (RoamingPlay) on a
 * shared PlayEnvironment object, whose renderer shows the panorama texture. Each play call first
 * runs Init, which builds the environment under SceneObject on first use and only reactivates it
 * afterwards; the chosen mode then adds ImageStart or RoamingStart to its own child object.
 * OnClose resets the camera yaw, blanks the texture and destroys the added components, so the next
 * opening starts fresh. LoadAssetsSetting is a coroutine that fetches a texture or an audio clip
 * by URL and passes it to the matching setter.
 */
using System.Collections;
using UnityEngine;
using Horizon.Resource;
using System.Collections.Generic;
using DorvaRo;

public class PicturePlayView : BaseView {

    private ResMgr _resMgr { get { return App.ResMgr; } }

    public GameObject PicturePlayView_Normal ;
    public GameObject PicturePlayView_Roaming;

    /// <summary>
    /// Also serves as Init's first-run flag: it stays null until Init finds SceneObject.
    /// </summary>
    [SerializeField]
    GameObject ArroundEnvironment;
    public GameObject PlayEnvironment;
    public string JsonContent;
    public bool Is3D;

    //音频播放器
    private AudioSource m_AudioSource;
    public static PicturePlayView Instance;
    /// <summary>
    /// LoadAssetsSetting acts only on TypeAroundTexture and TypeAudio.
    /// </summary>
    public enum AssetType {
        TypeXML,
        TypeHotSpotTexture,
        TypeAroundTexture,
        TypeVideo,
        TypeAudio,
        TypeJson
    };

    //热点
    public GameObject m_HotSpot;
    public GameObject HotSpotShowText;
    [SerializeField]
    private BFButton m_BackButton;
   
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    public void Start () { DebugHelper.Log("-------------------------------------------------------------PicturePlayView-------Start-------------------------------------------------------------"); if (null == m_BackButton) { };
    }

    public void Init() {
        DebugHelper.Log("------------------------------------------------------------PicturePlayView-----Init--------------------------------------------------------------------------------");
        if (ArroundEnvironment == null)
        {
            ArroundEnvironment = GameObject.Find("SceneObject");
            PlayEnvironment = new GameObject();
            PlayEnvironment.name = "PlayEnvironment";
        }
        else
        {
            // Later calls only reactivate the environment; Is3D is not applied again.
            PlayEnvironment.SetActive(true);
            return;
        }

        if (Is3D)
        {
            // AddComponent runs the component's Awake before m_Is3D is assigned, so only code that
            // runs after this line sees the flag.
            PlayEnvironment.AddComponent<CreatPlayEnvironment>().m_Is3D = true;
            CreatPlayEnvironment.Instance.InitArroundEnvironment();
        }
        else
        {
            PlayEnvironment.AddComponent<CreatPlayEnvironment>().m_Is3D = false;
            CreatPlayEnvironment.Instance.InitArroundEnvironment();
        }
        PlayEnvironment.transform.SetParent(ArroundEnvironment.transform);
    } 

    public override void OnOpen()
    {
        base.OnOpen();
        // Before the first Init there is no environment to activate.
        if (ArroundEnvironment != null)
        {
            PlayEnvironment.SetActive(true);
        }
    }

    public override void OnClose()
    {
        App.Notifier.SendNotification("InputJoystickConnect");
        base.OnClose();
        PicturePlayBtn.Instance.CloseBtn(PicturePlayBtn.BtnType._backButton);
        PlayEnvironment.SetActive(false);
        // Yaw 0 so that the next panorama starts from its own heading.
        HeadRaycast.Instance.GetMainCameraView(0);
        // Clears the last panorama so it is not seen when the view opens again.
        PlayEnvironment.GetComponent<Renderer>().material.mainTexture = Texture2D.blackTexture;
        if (PicturePlayView_Roaming.activeSelf)
        {
            // The audio source exists only once a scene of the tour had a sound.
            if (m_AudioSource != null)
                m_AudioSource.clip = null;
            // Removing the tour components lets the next RoamingPlay add a fresh RoamingStart.
            Destroy(PicturePlayView_Roaming.GetComponent<RoamingStart>());
            Destroy(PicturePlayView_Roaming.GetComponent<ICode.ICodeBehaviour>());
        }
        if (PicturePlayView_Normal.activeSelf) {
            Destroy(PicturePlayView_Normal.GetComponent<ImageStart>());
        }
        Resources.UnloadUnusedAssets();
    }

    public void AroundTextureSetting(Texture2D texture2D) {
        PlayEnvironment.GetComponent<Renderer>().material.mainTexture = texture2D;
    }

    public void AudioSetting(AudioClip audioClip) {
        if (audioClip.length != 0)
        {
            // The source is created with the first clip and reused after that, and the previous
            // clip is stopped before the switch.
            if (m_AudioSource == null)
            {
                PicturePlayView_Roaming.AddComponent<AudioSource>();
            }
            else {
                m_AudioSource.Stop();
            }
            // A listener is added only when the scene has none, because Unity plays no sound
            // without one.
            if (FindObjectOfType<AudioListener>()==null) {
                PicturePlayView_Roaming.AddComponent<AudioListener>();
            }
            // Reads the component back, whether it was just added or was already there.
            m_AudioSource = PicturePlayView_Roaming.GetComponent<AudioSource>();
            m_AudioSource.clip = audioClip;
            m_AudioSource.Play();
        }
        else
        {
            DebugHelper.LogError(" Roaming ,No audioClip");
        }
    }

    /// <summary>
    /// view is the heading in degrees; the camera turns right after the load starts, while the
    /// image itself may arrive later.
    /// </summary>
    public void NormalPlay(string path,float view) {

        Init();
        ImageStart _ImageStart = PicturePlayView_Normal.AddComponent<ImageStart>();
        _ImageStart.Init();
        _ImageStart.AddTexture(path, string.Empty);
        HeadRaycast.Instance.GetMainCameraView(view);
    }

    public void RoamingPlay(string mDownLoadUrl,string RootPath)
    {
        Init();
        RoamingStart _RoamingStart = PicturePlayView_Roaming.AddComponent<RoamingStart>();
        _RoamingStart.download_url = mDownLoadUrl;
        _RoamingStart.RootPath = RootPath;
    }

    /// <summary>
    /// Must be started with StartCoroutine. isDone is true after the yield, so on an error the
    /// setter branch still runs, and for TypeAroundTexture the error branch then replaces that
    /// texture with black.
    /// </summary>
    public IEnumerator LoadAssetsSetting(string path,AssetType type)
    {
       WWW www = new WWW(path);
       yield return www;
       if (www.isDone)
       {
            if (type == AssetType.TypeHotSpotTexture) { }
            if (type == AssetType.TypeAroundTexture) { AroundTextureSetting(www.texture); }
            if (type == AssetType.TypeAudio) { AudioSetting(www.audioClip); }
       }
       if (!string.IsNullOrEmpty (www.error))
        {
            if (type == AssetType.TypeAroundTexture) { AroundTextureSetting(Texture2D.blackTexture); }
            Debug.LogError("LoadAssetsSetting.Error:" + www.error);
        }
        // Frees unreferenced assets and forces a garbage collection after every load.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        www.Dispose();
    }

    public override void ViewBind()
    {
        base.ViewBind();
        // Registers the handler class by its type name.
        RegisterAction(typeof(PicturePlayViewAction).Name);
    }
}
