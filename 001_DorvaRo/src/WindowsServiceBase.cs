using UnityEngine;

#if UNITY_STANDALONE_WIN
public abstract class WindowsServiceBase
{
    protected WindowsServiceBase()
    {
    }
}
#endif
