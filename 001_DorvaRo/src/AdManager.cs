/*
 * Fetches ad positions for a video scene and shows them on panels. StartVideoPlayerAd loads the
 * device info once and hides the current panels. It then picks panels from m_panelStorage by scene
 * type and builds a request URL from the device fields. When the response arrives, the callback
 * stores the positions and calls RefreshAd, which pairs position i with panel i.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;
using static Services;

public class AdManager : MonoBehaviour {
    /// <summary>
    /// Scene type 1 uses entries 0 and 1, and scene type 2 uses entry 2, so at least three entries
    /// are needed for both cases.
    /// </summary>
    public AdPanel[] m_panelStorage;

    private AdPanel[] m_panels;
    /// <summary>
    /// Only the server callback sets this and HidAd clears it; RefreshAd does nothing until both
    /// this and m_panels are set.
    /// </summary>
    private AdPosInfo[] m_adPos;
    AdDeviceInfo m_deviceInfo;

    void Start()
    {
        InitDeviceInfo();
    }

    /// <summary>
    /// 根据场景需求, 设置显示的panel广告位
    /// </summary>
    /// <param name="panels"></param>
    public void SetPanels( AdPanel[] panels ) {
        m_panels = panels;
    }

    public void RefreshAd()
    {
        if (m_panels == null || m_adPos == null)
            return;

        // Stops at the shorter array, so three positions with two panels fill only two panels.
        for (int i = 0; i < m_adPos.Length && i < m_panels.Length; i++)
        {
            m_panels[i].gameObject.SetActive(true);
            m_panels[i].SetAdPosInfo(m_adPos[i]);
        }
    }

    public void InitDeviceInfo()
    {
        // Parsed once and then cached; later calls reuse the first result.
        if( m_deviceInfo == null) {
            string deviceInfo = PublicService.GetADDeviceInfo();
            DebugHelper.Log(">ad device : " + deviceInfo);
            m_deviceInfo = JsonReader.Deserialize<AdDeviceInfo>(deviceInfo);
        }
        
    }

    public void HidAd()
    {
        if (m_panels == null)
            return;

        for (int i = 0; i < m_panels.Length; i++)
        {
            m_panels[i].gameObject.SetActive(false);
        }

        // With both cleared, a RefreshAd that arrives before new panels and data does nothing.
        m_panels = null;
        m_adPos = null;
    }

    public void StartVideoPlayerAd(int sceneType)
    {
        InitDeviceInfo();

        //clear first
        HidAd();

        if (m_panelStorage != null)
        {
            // For any other scene type m_panels stays null after HidAd, so the response is stored
            // but not shown.
            if (sceneType == 1)//rect
            {
                AdPanel[] arr = new AdPanel[2];
                arr[0] = m_panelStorage[0];
                arr[1] = m_panelStorage[1];
                SetPanels(arr);
            }
            else if (sceneType == 2)//circle
            {
                AdPanel[] arr = new AdPanel[1];
                arr[0] = m_panelStorage[2];
                SetPanels(arr);
            }
        }

        string url = DorvaRo.SysDef.HTTP_RESOURCE_SERVER_URL + "Consultation/web.php?id=vr_cinema&scene_id=" + sceneType + "&res_type_id= &res_id= &jx=" + m_deviceInfo.device + "&dvc=" + m_deviceInfo.brand + "&net="
            + m_deviceInfo.net + "&aver=" + m_deviceInfo.appver + "&cnid=" + m_deviceInfo.gid + "&os=" + m_deviceInfo.os + "&osver=" + m_deviceInfo.osver + "&uid=" + m_deviceInfo.uid;
        Uri uri = new System.Uri(url);
        // AbsoluteUri percent-escapes characters such as the spaces after res_type_id= and
        // res_id=.
        url = uri.AbsoluteUri;
        DebugHelper.Log(">ad url : " + url);

        Dictionary<string, string> headerInfo = new Dictionary<string, string>();
        App.Server.Get <AdPosInfo[]>(url, headerInfo, (vo) => {
            // Each response replaces the previous positions and is shown at once.
            m_adPos = vo;
            RefreshAd();
        }, null, true, true, true);
    }


}
