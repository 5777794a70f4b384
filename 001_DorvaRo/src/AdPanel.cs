/*
 * Shows one ad position as a rotating banner and reports its views. SetAdPosInfo fills the banner
 * with each ad's picture URL and hooks OnBannerSwitch. On every switch, OnBannerSwitch sets that
 * ad's display time and requests each of its page-view URLs in a coroutine. The classes below are
 * the data shapes for ad positions and device records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class AdPanel : MonoBehaviour {
    public DorvaRo.UIBannar m_bannar;

    AdPosInfo m_posInfo;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void SetAdPosInfo( AdPosInfo info)
    {
        // Falls back to a banner on the same object; without one the info is not stored and
        // nothing is shown.
        if (m_bannar == null)
            m_bannar = gameObject.GetComponent<DorvaRo.UIBannar>();

        if (m_bannar == null) {
            return;
        }

        m_posInfo = info;

        m_bannar.Clear();
        List<DorvaRo.UIBannar.BannarData> list = new List<DorvaRo.UIBannar.BannarData>();
        // A null ads array gives an empty banner.
        for ( int i = 0; info.ads != null && i < info.ads.Length; i ++ )
        {
            list.Add(new DorvaRo.UIBannar.BannarData{ picUrl = info.ads[i].ad_url});
        }
        m_bannar.CreateBannar(list.ToArray());
        m_bannar.OnSwitch = OnBannerSwitch;

        // Called directly for the first ad, so its interval and page views apply before any switch
        // happens.
        OnBannerSwitch(0);
    }

    void OnBannerSwitch( int index )
    {
        // Ignores indices from the banner that fall outside the ads array.
        if (m_posInfo == null || m_posInfo.ads == null || index < 0 || index >= m_posInfo.ads.Length)
            return;

        //1. 切换时间
        m_bannar.interval = m_posInfo.ads[index].keep_time;     
        //2. pv统计
        string[] pvArr = m_posInfo.ads[index].pv;
        if (pvArr == null)
            return;

        for (int i = 0; i < pvArr.Length; i++)
        {
            StartCoroutine(sendPVReport(pvArr[i]));
        }
    }

    IEnumerator sendPVReport(string rul)
    {
        WWW w = new WWW(rul);

        // Polls at each frame end until the request finishes; a failure is only logged.
        while (!w.isDone)
            yield return new WaitForEndOfFrame();

        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
    }
}

public class AdInfo
{
    public string ad_id;

    public string ad_url;

    public int keep_time;

    public string[] pv;
}

public class AdPosInfo
{
    public string pos_id;

    public AdInfo[] ads;
}

public class AdVO
{
    public AdPosInfo[] m_posInfo;
}

public class AdDeviceInfo
{
    public string device = string.Empty;

    public string brand = string.Empty;

    public string net = string.Empty;

    public string appver = string.Empty;

    public string gid = string.Empty;

    public string os = string.Empty;

    public string osver = string.Empty;

    public string uid = string.Empty;
}
