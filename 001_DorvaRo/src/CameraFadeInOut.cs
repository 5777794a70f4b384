/*
 * Fades the screen by changing the alpha of a GUITexture on the same object, then runs an optional
 * callback. FadeIn takes alpha from 1 to 0 over fadeInDuration seconds and FadeOut from 0 to 1
 * over fadeOutDuration, each in a coroutine that steps once per frame and disables the texture at
 * the end. FadeBlackDirectly jumps straight to full opacity. Instance points at whichever
 * component was enabled last.
 */
using UnityEngine;
using System.Collections;

public class CameraFadeInOut : MonoBehaviour
{
    public float fadeInDuration;
    public float fadeOutDuration;
    public static CameraFadeInOut Instance;

    private GUITexture _guiTexture;

    public void OnEnable()
    {
        _guiTexture = GetComponent<GUITexture>();
        Instance = this;
    }

    public void FadeIn(System.Action callback = null)
    {
        // Each call starts its own coroutine, and a fade that is already running is not stopped.
        StartCoroutine(FadeInCor(callback));
    }

    public void FadeOut(System.Action callback = null)
    {
        StartCoroutine(FadeOutCor(callback));
    }

    public void FadeBlackDirectly()
    {
        _guiTexture.color = new Color(_guiTexture.color.r, _guiTexture.color.g, _guiTexture.color.b, 1);
        _guiTexture.enabled = true;
    }

    IEnumerator FadeInCor(System.Action callback = null)
    {
        float i = 1f;
        _guiTexture.enabled = true;
        while (i > 0)
        {
            _guiTexture.color = new Color(_guiTexture.color.r, _guiTexture.color.g, _guiTexture.color.b, i);
            // With fadeInDuration 0.5 at 60 fps, each frame subtracts about 0.033, so the loop
            // runs about 30 frames. A duration of 0 makes the step infinite, so the loop ends
            // after one frame.
            i -= (Time.deltaTime / fadeInDuration);
            yield return 0;
        }
        _guiTexture.enabled = false;

        if (callback != null)
        {
            callback();
        }
    }

    IEnumerator FadeOutCor(System.Action callback = null)
    {
        float i = 0;
        _guiTexture.enabled = true;
        while (i < 1f)
        {
            _guiTexture.color = new Color(_guiTexture.color.r, _guiTexture.color.g, _guiTexture.color.b, i);
            i += (Time.deltaTime / fadeOutDuration);
            yield return 0;
        }
        _guiTexture.enabled = false;
        if (callback != null)
        {
            callback();
        }
    }
}
