/*
 * Switches the skin on one mesh renderer with an optional fade to black and back, where each skin
 * is a prefab loaded asynchronously through App.ResMgr. The prefab's BFTexture component supplies
 * the material texture, and five names map to indices 0 to 4. CurrentIndex with its saved setting
 * holds the stored skin; tempIndex holds what is shown, so previews can be undone by ResetSkin.
 * SetResource only starts the load, so in the fading path the fade back to white begins right
 * after the request, and the texture appears whenever OnAssetLoaded runs.
 */
using DG.Tweening;
using Horizon.Resource;
using UnityEngine;
using Horizon;
using DorvaRo;
using System.Collections;
using System.Collections.Generic;

public class SkinManager : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer meshRenderer;
    private int currentIndex;
    private Texture2D texture2D;
    private int tempIndex;
    private AssetRef _asset = null;
    private GameObject _go = null;
    /// <summary>
    /// The setter mirrors the value into PlayerData.CurrentSkinIndex.
    /// </summary>
    public int CurrentIndex
    {
        get { return currentIndex; }
        set
        {
            currentIndex = value;
            PlayerData.CurrentSkinIndex = currentIndex;
        }
    }
    /// <summary>
    /// Read afresh on each access, so Load can wait for it to become non-null.
    /// </summary>
    private ResMgr _resMgr
    {
        get { return App.ResMgr; }
    }
    [SerializeField]
    private float blackTime = 0.2f;
    [SerializeField]
    private bool isBlack = true;
    private List<string> nameList = new List<string>();
    private bool isStore = true;


    void Start()
    {
        CurrentIndex = Singleton<SettingDataController>.Instance.GetSkin();
        nameList.Add(@"launch06");
        nameList.Add(@"outDoor");
        nameList.Add(@"familyCinema");
        nameList.Add(@"Theater");
        nameList.Add(@"bigScreen");
    }

    public void ChangeSkin(int index, float blackTime, bool isBlack)
    {
        this.blackTime = blackTime;
        this.isBlack = isBlack;
        ChangeSkin(index, true);
    }

    public void ChangeBackground(bool isBlack = true)
    {
        // Sets the tint directly, without a tween. A fade in progress overwrites it on its next
        // update.
        meshRenderer.material.color = isBlack ? Color.black : Color.white;
    }

    public void ChangeSkin(int index, bool isStore = true)
    {
        this.isStore = isStore;
        if (isStore)
        {
            // Skipped only when both indices already equal index; a preview (isStore false) always
            // runs.
            if (CurrentIndex == index && tempIndex == index)
            {
                return;
            }
            CurrentIndex = index;
            tempIndex = index;
        }
        else
        {
            tempIndex = index;
        }
        if (isBlack)
        {
            Color color = meshRenderer.material.color;
            var tweener = DOTween.To(() => color, r => color = r, Color.black, blackTime);
            tweener.OnUpdate(() => UpdateTween(color));
            // CompleteFunction reads the isStore field when the fade ends. A later call that
            // changes it before then decides whether this swap is saved.
            tweener.OnComplete(CompleteFunction);
        }
        else
        {
            if (isStore)
            {
                SetResource(CurrentIndex);
                SetStore();
            }
            else
            {
                SetResource(tempIndex);
            }
            Unload();
        }
    }

    private void CompleteFunction()
    {
        if (isStore)
        {
            SetResource(CurrentIndex);
            SetStore();
        }
        else
        {
            SetResource(tempIndex);
        }
        Color color = meshRenderer.material.color;
        var tweener = DOTween.To(() => color, r => color = r, Color.white, blackTime);
        tweener.OnUpdate(() => UpdateTween(color));
        tweener.OnComplete(CompleteAndRelease);

    }


    private void CompleteAndRelease()
    {
        Unload();
    }

    private void UpdateTween(Color color)
    {
        meshRenderer.material.color = color;
    }

    public void ResetSkin()
    {
        if (CurrentIndex == tempIndex)
        {
            return;
        }
        ChangeSkin(CurrentIndex, false);
    }

    /// <summary>
    /// 设置显示资源
    /// </summary>
    /// <param name="index"></param>
    private void SetResource(int index)
    {
        // Coroutines.Run starts Load, so this returns before the texture changes.
        Coroutines.Run(Load(index));
    }

    private void SetStore()
    {
        Singleton<SettingDataController>.Instance.SetSkin(CurrentIndex);
    }

    private void Unload()
    {
    }
    private IEnumerator Load(int index)
    {
        // Waits a frame at a time until the resource manager exists.
        while (_resMgr == null)
            yield return null;
        if (!string.IsNullOrEmpty(nameList[index]))
        {
            // Requests the name plus ".prefab", e.g. index 3 asks for "Theater.prefab". The
            // listener is given this object and the callback's name as text.
            _resMgr.GetAssetAsync(nameList[index] + ".prefab", new AssetLoadListener(this, "OnAssetLoaded"));
        }

    }
    /// <summary>
    /// Keeps the loaded asset and its GameObject. The prefab must carry a BFTexture, whose texture
    /// becomes the new main texture.
    /// </summary>
    private void OnAssetLoaded(string name, AssetRef asset, int error)
    {
        _asset = asset;
        _go = asset.Asset as GameObject;
        var tex = _go.GetComponent<BFTexture>();
        meshRenderer.material.mainTexture = tex.texture as Texture2D;
        
    }
}
