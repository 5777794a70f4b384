/*
 * Exposes one Inspector-assigned GameObject reference for other scripts to read.
 */
using UnityEngine;

public class MainCacheRoot : MonoBehaviour
{
    public GameObject _headControl;
}
