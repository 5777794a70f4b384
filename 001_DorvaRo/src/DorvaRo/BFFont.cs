/*
 * A component that holds one public Font reference and has no behavior of its own.
 */
using UnityEngine;

namespace DorvaRo
{
    public class BFFont : MonoBehaviour
    {
        public Font font;
    }
}
