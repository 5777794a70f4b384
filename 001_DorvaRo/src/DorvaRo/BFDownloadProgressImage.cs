/*
 * A BFImage subclass that adds no members or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFDownloadProgressImage : BFImage
    {
    }
}
