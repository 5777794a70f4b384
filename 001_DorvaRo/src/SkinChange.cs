/*
 * Swaps the texture on one mesh renderer among four named skins loaded from Resources. It can fade
 * the material to black, switch, and fade back to white. A change either stores its index
 * (CurrentIndex, PlayerData and the saved setting) or only previews it through tempIndex.
 * ResetSkin undoes a preview by showing the stored index again, and the isStore field carries the
 * choice from ChangeSkin to the tween's completion callback.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DorvaRo;

public class SkinChange : MonoBehaviour
{
    
    [SerializeField]
    private MeshRenderer meshRenderer;
    private int currentIndex;
    /// <summary>
    /// Setting it also writes PlayerData.CurrentSkinIndex, so the two stay equal.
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
    /// Index last shown or requested; it starts at 0, not at the saved skin.
    /// </summary>
    private int tempIndex;
    private Texture2D texture2D;
    [SerializeField]
    private float blackTime = 0.2f;
    [SerializeField]
    private bool isBlack = true;
    private List<string> nameList = new List<string>();
    private bool isStore = true;


    void Start()
    {
        CurrentIndex = Singleton<SettingDataController>.Instance.GetSkin();
        // List order defines skin indices 0 to 3; SetResource loads "Temp/" plus the name.
        nameList.Add(@"launch06");
        nameList.Add(@"zuixin_00");
        nameList.Add(@"Theater");
        nameList.Add(@"familyCinema");
    }

    public void ChangeSkin(int index, float blackTime, bool isBlack)
    {
        this.blackTime = blackTime;
        this.isBlack = isBlack;
        ChangeSkin(index, true);
    }

    /// <summary>
    /// 是否保存
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isStore"></param>
    public void ChangeSkin(int index, bool isStore = true)
    {
        this.isStore = isStore;
        if (isStore)
        {
            // A stored change to an index that is already both stored and shown does nothing; a
            // preview is never skipped.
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
        // isBlack and blackTime keep the values from the last three-argument call.
        if (isBlack)
        {
            Color color = meshRenderer.material.color;
            // The tween writes into the local color, and the OnUpdate closure reads that same
            // variable each update to push it onto the material.
            var tweener = DOTween.To(() => color, r => color = r, Color.black, blackTime);
            tweener.OnUpdate(() => UpdateTween(color));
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
        // Example: with 2 stored and 3 previewed, this calls ChangeSkin(2, false), which shows 2
        // again without writing the setting.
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
        texture2D = Resources.Load("Temp/" + @nameList[index]) as Texture2D;
        meshRenderer.material.mainTexture = texture2D;
        
    }

    private void SetStore()
    {
        Singleton<SettingDataController>.Instance.SetSkin(CurrentIndex);
    }

    /// <summary>
    /// Lets go of the loaded texture, which the material still shows, then frees unused assets
    /// such as the texture shown before.
    /// </summary>
    private void Unload()
    {
        texture2D = null;
        Resources.UnloadUnusedAssets();
    }

}
