/*
 * Copies the input method's dictionary files from StreamingAssets into persistent storage the
 * first time, recording that in a PlayerPrefs flag, and then initializes the native engine in
 * pinyin mode. A caller runs CopyStreamingAssetAndLoad as a Unity coroutine: it yields on each
 * file download, then calls InitSogou, which sets IsInit, and finally the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class SougouMgr
{
    /// <summary>
    /// This PlayerPrefs key holds "true" once the copy loop has run; a missing key reads as
    /// "false".
    /// </summary>
    public const string IsInitSougouCache = "IsInitSougouCache";

    /// <summary>
    /// InitSogou sets this even off Android, where InitInputSDK makes no native call.
    /// </summary>
    public bool IsInit = false;

    /// <summary>
    /// Each name is read from StreamingAssets/Dict and written under the same name.
    /// </summary>
    string[] _DictFileList = new string[]{
        "rand.bin",
        "sgim_aa.bin",
        "sgim_abg.bin",
        "sgim_aid.bin",
        "sgim_asso_trigger.bin",
        "sgim_bc.bin",
        "sgim_bcd.bin",
        "sgim_bh.bin",
        "sgim_bigram.bin",
        "sgim_blflx.bin",
        "sgim_bsa.bin",
        "sgim_cagram.bin",
        "sgim_cf.bin",
        "sgim_cor.bin",
        "sgim_em.bin",
        "sgim_im.bin",
        "sgim_InputStr.bin",
        "sgim_ip.bin",
        "sgim_ma.bin",
        "sgim_name.bin",
        "sgim_ndata.bin",
        "sgim_pos.bin",
        "sgim_pred.bin",
        "sgim_prefix_table.bin",
        "sgim_py.bin",
        "sgim_qr.bin",
        "sgim_shw.bin",
        "sgim_smile.bin",
        "sgim_sp.bin",
        "sgim_splt.bin",
        "sgim_sw_sys.bin",
        "sgim_sw_ts.bin",
        "sgim_swab.bin",
        "sgim_sys.bin",
        "sgim_tam.bin",
        "sgim_tb.bin",
        "sgim_uc.bin",
        "sgim_ucd.bin",
        "sgim_ui.bin",
        "sgim_um.bin",
        "sgim_usrbg.bin",
        "sgim_wb.bin",
        "sgim_zly.bin",
        "sys_en.bin",
        "trid.bin",
        "trid_to_sim.bin",
        "inputstatic.dat"
    };

    /// <summary>
    /// write_path is persistentDataPath/strURL/, while InitSogou opens persistentDataPath/Dict, so
    /// the copied files are the ones loaded only when strURL is "Dict".
    /// </summary>
    public IEnumerator CopyStreamingAssetAndLoad(string strURL, Action callback)
    {
        string write_path = Application.persistentDataPath + "/" + strURL + "/";
        System.IO.Directory.CreateDirectory(write_path);

        string isInitCache = PlayerPrefs.GetString(IsInitSougouCache, "false");
        if (isInitCache == "false")
        {
            int i = 0;
            while (i < _DictFileList.Length)
            {
                // Files already on disk are kept, so a partial earlier copy is completed rather
                // than overwritten.
                if (!System.IO.File.Exists(write_path + _DictFileList[i]))
                {
                    // StreamingAssets are read through WWW because on Android they sit inside the
                    // APK, where System.IO cannot open them. Yielding the WWW suspends the
                    // coroutine until the download ends.
                    WWW www = new WWW(Application.streamingAssetsPath + "/Dict/" + _DictFileList[i]);
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        System.IO.File.WriteAllBytes(write_path + _DictFileList[i], www.bytes);
                    }
                    else
                    {
                        Debug.Log(www.error);
                    }
                    www.Dispose();
                    www = null;
                }

                i++;
            }
            // Set after the loop whether or not every file copied, so later launches skip copying
            // entirely.
            PlayerPrefs.SetString(IsInitSougouCache, "true");
        }
        // Runs after the copy so the dictionaries are on disk before the native open.
        InitSogou();
        callback();
    }

    void InitSogou()
    {
        Debug.Log("InitInputSDK");
        AlveRa.SogouInput.InitInputSDK(Application.persistentDataPath + "/Dict", Application.persistentDataPath + "/SogoInput");
        AlveRa.SogouInput.SetInputMode(AlveRa.SogouInput.IME_TYPE_PINYIN);
        IsInit = true;
        Debug.Log("InitInputSDKFinish");
    }
}
