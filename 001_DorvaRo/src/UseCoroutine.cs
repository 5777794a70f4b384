/*
 * Loads an image file through WWW and sets it as the main texture of this renderer's shared
 * material, in edit mode too; on error it logs and uses a black texture.
 */
using UnityEngine;

using System.Collections;





[ExecuteInEditMode]

public class UseCoroutine : MonoBehaviour

{

    public void AddTexture(string path)

    {

        StartCoroutine(LoadTexture(path));

    }



    public IEnumerator LoadTexture(string path)

    {

        WWW www = new WWW("file:///"+path);

        yield return www;

        if (www.isDone)

        {

            AroundTextureSetting(www.texture);

        }

        if (www.error != null)

        {

            // After the yield isDone is true, so the loaded texture is applied first and then
            // replaced with black on error.
            AroundTextureSetting(Texture2D.blackTexture);

            Debug.LogError("LoadAssetsSetting.Error:" + www.error);

        }

    }

    //设置环绕视角的背景图片

    public void AroundTextureSetting(Texture2D texture2D)

    {

        gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture=texture2D;

    }

}
