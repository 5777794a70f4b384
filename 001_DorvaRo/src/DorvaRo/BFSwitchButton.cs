/*
 * A button that holds a list of images and keeps one of them visible as the current image. The
 * image can be chosen by name or by cycling forward through the list. The current image is found
 * in Awake from whichever image starts active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFSwitchButton : BFButton
    {
        private Image currentImage;
        [SerializeField]
        private List<Image> _switchImageList;

        /// <summary>
        /// Takes the first active image. If none is active, currentImage stays null and
        /// SwitchToNextImage does nothing until SwitchImage sets one.
        /// </summary>
        private void Awake()
        {
            foreach(Image image in _switchImageList)
            {
                if(image.gameObject.activeSelf)
                {
                    currentImage = image;
                    break;
                }
            }
        }

        /// <summary>
        /// Every image with a matching name is shown and all others hidden. When several match, the
        /// last becomes current. When none match, all are hidden and currentImage keeps its old,
        /// now hidden, value.
        /// </summary>
        public void SwitchImage(string imageName)
        {
            foreach(Image image in _switchImageList)
            {
                if(image.name.Equals(imageName))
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
            // Cycling needs at least two images and a current one.
            if(_switchImageList == null || currentImage == null || _switchImageList.Count < 2)
            {
                return;
            }
            int currentIndex = _switchImageList.IndexOf(currentImage);
            currentImage.gameObject.SetActive(false);
            // The index wraps, so with three images index 2 goes to 0. An image missing from the
            // list gives IndexOf -1, which also leads to index 0.
            if(currentIndex < _switchImageList.Count - 1)
            {
                currentImage = _switchImageList[currentIndex+1];
                currentImage.gameObject.SetActive(true);
            }
            else if(currentIndex == _switchImageList.Count - 1)
            {
                currentImage = _switchImageList[0];
                currentImage.gameObject.SetActive(true);
            }
        }

        public Image GetCurrentImage()
        {
            return currentImage;
        }
    }
}
