/*
 * Response wrapper whose data field carries the header navigation items.
 */
using UnityEngine;
using DG.Tweening;

public class HeadNavVO : BaseNetVO
{
    public NavDetailDatas data;
}
