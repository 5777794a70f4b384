/*
 * Day-night controller that reads the sun object's height each frame and, when it crosses fixed
 * thresholds, swaps the skybox material, ambient light, sun light and baked lightmaps. Start loads
 * the day and night lightmap sets, and Update runs a five-state machine where each state tests
 * only its neighbouring thresholds.
 */
using UnityEngine;


public class skybox : MonoBehaviour {

    /// <summary>
    /// ChangeSkyBox is called only with 1 to 5, so at least six materials are needed and index 0
    /// goes unused.
    /// </summary>
    public Material[] sky;

    public GameObject sun;

    private enum SunState
    {
        ENoon = 0,
        EDayTime = 1,
        ENightFall = 2,
        ENight = 3,
        EMidNight = 4,
    }

    /// <summary>
    /// Starting in ENightFall, the first change comes only when the height drops below -100 or
    /// rises above -67.
    /// </summary>
    private SunState eState = SunState.ENightFall; 


    private LightmapData[] DayLightMap = new LightmapData[3];

    private LightmapData[] NightLightMap = new LightmapData[3];

    // Use this for initialization
    void Start () {

        for(int i = 0; i < 3; ++i)
        {
            DayLightMap[i] = new LightmapData();
            // Paths end in the slot number, e.g. slot 2 loads day/lightmapNear-2 and
            // day/LightmapFar-2.
            DayLightMap[i].lightmapNear = Resources.Load("day/lightmapNear-" + i, typeof(Texture2D)) as Texture2D;
            DayLightMap[i].lightmapFar = Resources.Load("day/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;

            NightLightMap[i] = new LightmapData();
            NightLightMap[i].lightmapNear = Resources.Load("night/lightmapNear-" + i, typeof(Texture2D)) as Texture2D;
            NightLightMap[i].lightmapFar = Resources.Load("night/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
        }       
	}

    private void ChangeLightMap(bool day)
    {
        if (day)
        {
            LightmapSettings.lightmaps = DayLightMap;
        }
        else
        {
            LightmapSettings.lightmaps = NightLightMap;
        }
    }
    
    // Update is called once per frame
    void Update () {

        // Height bands: above -10 is ENoon, -10 to -67 EDayTime, -67 to -100 ENightFall, -100 to
        // -130 ENight, and below -130 EMidNight.
        if (eState == SunState.ENoon)
        {
            if (sun.transform.position.y < -10)
            {
                eState = SunState.EDayTime;
                ChangeSkyBox(1);
                RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1.0f);
            }
        }
        else if (eState == SunState.EDayTime)
        {
            if (sun.transform.position.y > -10)
            {
                eState = SunState.ENoon;
                ChangeSkyBox(2);
                RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1.0f);
            }
            else if (sun.transform.position.y < -67)
            {
                eState = SunState.ENightFall;
                ChangeSkyBox(3);
            }
        }
        else if (eState == SunState.ENightFall)
        {
            // Night swaps in the night lightmaps, dims the sun light to 0.2 and raises ambient
            // light to 0.5 grey.
            if (sun.transform.position.y < -100)
            {
                eState = SunState.ENight;
                ChangeSkyBox(4);
                sun.GetComponent<Light>().enabled = true ;
                RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                sun.GetComponent<Light>().intensity = 0.2f;
                ChangeLightMap(false);
            }
            else if (sun.transform.position.y > -67)
            {
                eState = SunState.EDayTime;
                ChangeSkyBox(1);
            }
        }
        else if (eState == SunState.ENight)
        {
            if (sun.transform.position.y > -100)
            {
                eState = SunState.ENightFall;
                ChangeSkyBox(3);
                sun.GetComponent<Light>().enabled = true;
                sun.GetComponent<Light>().intensity = 0.4f;
                RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                ChangeLightMap(true);
            }
            else if (sun.transform.position.y < -130)
            {
                eState = SunState.EMidNight;
                ChangeSkyBox(5);
            }
        }
        else if (eState == SunState.EMidNight)
        {
            // Rising above -130 jumps to ENightFall with skybox 4, and if the height is still
            // below -100, the next frame's ENightFall check moves on to ENight and applies the
            // night settings again.
            if (sun.transform.position.y > -130)
            {
                eState = SunState.ENightFall;
                ChangeSkyBox(4);
                RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
    }

    private void ChangeSkyBox(int index)
    {
        RenderSettings.skybox = sky[index];
    }
}
