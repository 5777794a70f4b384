/*
 * Holds a texture and a sprite in public fields and has no behaviour of its own.
 */
using UnityEngine;

namespace DorvaRo
{
    public class BFTexture : MonoBehaviour
    {
        public Texture texture;
        public Sprite sprite;
    }
}
