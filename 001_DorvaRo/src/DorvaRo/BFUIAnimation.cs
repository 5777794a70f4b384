/*
 * Enlarges its object to 1.1 scale when the pointer enters and returns it to 1 on exit. When
 * SettingController.isAnimationOpen is set, the change is tweened over 0.2 seconds with DOTween;
 * otherwise it is applied at once. Disabling resets the scale so a re-enabled object never starts
 * enlarged.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DorvaRo
{
    public class BFUIAnimation : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
    {
        private BFImage _image;

        public void OnEnable()
        {
            _image = GetComponent<BFImage>();
        }

        public void OnDisable()
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (SettingController.isAnimationOpen)
            {
                StartCoroutine(DOScaleAnimation(1.1f, 0.2f));
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (SettingController.isAnimationOpen)
            {
                StartCoroutine(DOScaleAnimation(1f, 0.2f));
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Tweens only X and Y to param1 over param2 seconds, while the instant path also sets Z.
        /// During the tween the image is marked dirty every frame, and once more at the end, so it
        /// rebuilds at each scale.
        /// </summary>
        private IEnumerator DOScaleAnimation(float param1, float param2)
        {
            gameObject.transform.DOScaleX(param1, param2);
            gameObject.transform.DOScaleY(param1, param2);
            yield return 0;
            float time = 0;

            while(time < param2)
            {
                time += Time.deltaTime;

                if (_image != null)
                {
                    _image.SetAllDirty();
                }
                yield return 0;
            }
            if (_image != null)
            {
                _image.SetAllDirty();
            }
        }
    }
}
