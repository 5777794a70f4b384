/*
 * Drives a BFDownloadButton into the state chosen in type each time it is enabled.
 */
using UnityEngine;
using DorvaRo;

public class Test : MonoBehaviour
{
    public BFDownloadButton btn;

    public DownloadBtnType type;

    void Start()
    {
        // Start runs after the first OnEnable, so on first appearance the button ends in the open
        // state whatever type is.
        btn.SetOpenType();
    }

    public void OnEnable()
    {
        switch (type)
        {
            case DownloadBtnType.normal:
                btn.SetNormalType();
                break;
            case DownloadBtnType.downloading:
                //downloading
                btn.SetDownloadType("1", false);
                break;
            case DownloadBtnType.open:
                btn.SetOpenType();
                break;
        }
    }
}
