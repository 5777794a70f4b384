/*
 * Shows one image at a time out of a serialized list and remembers which one is current. Awake
 * takes the first non-null image that is already active as current. SwitchImage shows images by
 * GameObject name, and SwitchToNextImage steps through the list in order, wrapping from the last
 * back to the first.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



namespace DorvaRo

{

    public class BFSwitchComponent : BaseItemView

    {

        private Image currentImage;



        [SerializeField]

        private List<Image> _switchImageList;



        private void Awake()

        {

            foreach (Image image in _switchImageList)

            {

                if (null == image)

                    continue;



                if (image.gameObject.activeSelf)

                {

                    currentImage = image;

                    break;

                }

            }

        }



        //设置要显示的图片

        public void SwitchImage(string imageName)

        {

            foreach (Image image in _switchImageList)

            {

                // Every image whose name matches is shown, and the last match becomes current;
                // when nothing matches, all images are hidden and currentImage keeps its old
                // value.
                if (image.name.Equals(imageName))

                {

                    image.gameObject.SetActive(true);

                    currentImage = image;

                }

                else

                {

                    image.gameObject.SetActive(false);

                }

            }

        }



        public void SwitchToNextImage()

        {

            if (null == _switchImageList || null == currentImage | _switchImageList.Count < 2)

                return;



            int currentIndex = _switchImageList.IndexOf(currentImage);



            currentImage.gameObject.SetActive(false);



            // Example with three images: index 0 moves to 1, and index 2 wraps to 0. A current
            // image that is not in the list gives IndexOf -1, so index 0 is shown.
            if (currentIndex < _switchImageList.Count - 1)

            {

                _switchImageList[currentIndex + 1].gameObject.SetActive(true);

                currentImage = _switchImageList[currentIndex + 1];

            }

            else if (currentIndex == _switchImageList.Count - 1)

            {

                _switchImageList[0].gameObject.SetActive(true);

                currentImage = _switchImageList[0];

            }

        }



        public Image GetCurrentImage()

        {

            return currentImage;

        }

    }

}
