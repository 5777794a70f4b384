/*
 * Keeps static registries of Image, Text and RawImage components and dims or restores them all
 * together, along with a sphere's material colour. Components register themselves; BFTextConfig
 * does so on enable. TurnDark asks each registered graphic's config component to apply darkColor,
 * and TurnBright asks each to restore its own colour. Because the lists are static, they are
 * shared by every controller and outlive any one of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DorvaRo
{
    public class GraphicController : MonoBehaviour
    {
        public Color darkColor;
        public MeshRenderer sphereRenderer;
        public static GraphicController instance;

        private static List<Image> _images = new List<Image>();
        private static List<Text> _texts = new List<Text>();
        private static List<RawImage> _rawImages = new List<RawImage>();
        private Color _originalSphereColor;
        private bool isStart = false;

        /// <summary>
        /// Only the first Awake on an instance runs. instance points at the most recently awakened
        /// controller. sphereRenderer must be assigned, and its original colour is captured here so
        /// TurnBright can put it back.
        /// </summary>
        public void Awake()
        {
            if(isStart)
            {
                return;
            }
            isStart = true;
            _originalSphereColor = sphereRenderer.material.color;
            instance = this;
        }

        public void AddImages(Image g)
        {
            // The Contains check keeps each component at most once; each add or remove is a linear
            // search.
            if(!_images.Contains(g))
            {
                _images.Add(g);
            }
        }

        public void RemoveImages(Image g)
        {
            if(_images.Contains(g))
            {
                _images.Remove(g);
            }
        }

        public void AddTexts(Text t)
        {
            if(!_texts.Contains(t))
            {
                _texts.Add(t);
            }
        }

        public void RemoveTexts(Text t)
        {
            if(_texts.Contains(t))
            {
                _texts.Remove(t);
            }
        }

        public void AddRawImages(RawImage r)
        {
            if (!_rawImages.Contains(r))
            {
                _rawImages.Add(r);
            }
        }
        
        public void RemoveRawImages(RawImage r)
        {
            if(_rawImages.Contains(r))
            {
                _rawImages.Remove(r);
            }
        }

        public void TurnDark()
        {
            for (int i = 0; i < _images.Count; i++)
            {
                // Graphics without the matching config component are skipped, and the config
                // decides how to apply the dark colour.
                BFImageConfig imageConfig = _images[i].GetComponent<BFImageConfig>();
                if (imageConfig != null )
                {
                    imageConfig.ColorTurnDark(darkColor);
                }
            }
            for (int i = 0; i < _texts.Count; i++)
            {
                BFTextConfig imageConfig = _texts[i].GetComponent<BFTextConfig>();
                if (imageConfig != null)
                {
                    imageConfig.ColorTurnDark(darkColor);
                }
            }
            for (int i = 0; i < _rawImages.Count; i++)
            {
                BFRawImageConfig imageConfig = _rawImages[i].GetComponent<BFRawImageConfig>();
                if (imageConfig != null)
                {
                    imageConfig.ColorTurnDark(darkColor);
                }
            }
            // The sphere is recoloured directly, with no config component involved.
            sphereRenderer.material.color = darkColor;
        }

        public void TurnBright()
        {
            for (int i = 0; i < _images.Count; i++)
            {
                BFImageConfig imageConfig = _images[i].GetComponent<BFImageConfig>();
                if (imageConfig != null)
                {
                    imageConfig.ColorTurnBack();
                }
            }
            for (int i = 0; i < _texts.Count; i++)
            {
                BFTextConfig imageConfig = _texts[i].GetComponent<BFTextConfig>();
                if (imageConfig != null)
                {
                    imageConfig.ColorTurnBack();
                }
            }
            for (int i = 0; i < _rawImages.Count; i++)
            {
                BFRawImageConfig imageConfig = _rawImages[i].GetComponent<BFRawImageConfig>();
                if (imageConfig != null)
                {
                    imageConfig.ColorTurnBack();
                }
            }
            // Restores the sphere colour captured in Awake, not whatever it held before TurnDark.
            sphereRenderer.material.color = _originalSphereColor;
        }
    }
}
