/*
 * Loading indicator that, on Start, puts itself under the camera head and keeps its local layout,
 * so it moves with the view. It shows or hides LoadingRoot on request, and UIRefreshSprite is the
 * fill image that ImageStart advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingProgress : MonoBehaviour {
    public Image UIRefreshSprite;

    [SerializeField]
    GameObject LoadingRoot;

    public static LoadingProgress Instance;

    public void Awake()
    {
        Instance = this;
        DebugHelper.Log("LoadingProgress,Awake");
    }
    // Use this for initialization
    void Start () {
        transform.SetParent(CenterCross.Instance.GetHead(), false);
    }

    public void ShowLoadingProgress() {
        LoadingRoot.SetActive(true);
    }

    public void HideLoadingProgress()
    {
        DebugHelper.Log("HideLoadingProgress");
        LoadingRoot.SetActive(false);
    }
}
