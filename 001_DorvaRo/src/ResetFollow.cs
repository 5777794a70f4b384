/*
 * Keeps a target transform on a circle around the world vertical axis, following the head's yaw.
 * Awake moves the target to vector, then records its horizontal distance from that axis as the
 * radius and keeps its height. Update then places the target on that circle at the head's current
 * yaw. On enable, a coroutine switches the canvas's curved UI raycaster off and on twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;

public class ResetFollow : MonoBehaviour
{
    [SerializeField]
    private Transform _target;
    [SerializeField]
    private GameObject _mainCanvas;

    private Vector3 _targetPositionChange = new Vector3();
    private Vector3 _targetDefaultPosition;

    private float _xDistance;
    private Vector3 _verticalPoint;
    private Transform _head;

    public Vector3 vector;
    private void Awake()
    {
        DebugHelper.Log("dev->ResetFollow0:" + _target.position);
        _head = BFMJVRHeadManager.Instance.BFMJVRHead.gameObject.transform;
        _target.position = vector;
        DebugHelper.Log("dev->ResetFollow1:" + _target.position);
        _verticalPoint = new Vector3(0, _target.position.y, 0);
        // This is the orbit radius: the target's horizontal distance from the world y axis. For
        // example, a target at (3, 1, 4) gives 5.
        _xDistance = Vector3.Distance(_verticalPoint, _target.transform.position);
        _targetDefaultPosition = new Vector3(_target.transform.position.x,
                                             _target.transform.position.y,
                                             _target.transform.position.z);

    }

    private void OnEnable()
    {
        StartCoroutine(ResetGraphicRaycaster());
    }

    private void Update()
    {
        Vector3 v = _head.eulerAngles;
        // Converts the yaw from degrees to radians. Yaw 0 puts the target at (0, y, r), and yaw 90
        // puts it at (r, y, 0).
        float zDistance = _xDistance * Mathf.Cos(v.y / 180 * Mathf.PI);
        float xDistance = _xDistance * Mathf.Sin(v.y / 180 * Mathf.PI);

        _targetPositionChange.x = xDistance;
        _targetPositionChange.y = _targetDefaultPosition.y;
        _targetPositionChange.z = zDistance;

        // Lerp clamps Time.time to 1, so after the first second of play the target lands exactly
        // on the computed point each frame.
        _target.position = Vector3.Lerp(_target.position, _targetPositionChange, Time.time);
    }

    private IEnumerator ResetGraphicRaycaster()
    {
        yield return new WaitForSeconds(0.2f);
        CurvedUI.CurvedUIRaycaster curvedUIRaycaster;
        curvedUIRaycaster = _mainCanvas.GetComponent<CurvedUI.CurvedUIRaycaster>();
        yield return 0;
        curvedUIRaycaster.enabled = false;
        yield return 0;
        curvedUIRaycaster.enabled = true;
        yield return 0;
        curvedUIRaycaster.enabled = false;
        yield return 0;
        curvedUIRaycaster.enabled = true;
    }

    /// <summary>
    /// Update reads only the y of this vector.
    /// </summary>
    public void SetTargetDefaultPositionY(float y)
    {
        _targetDefaultPosition = new Vector3(_target.transform.position.x,
                                             y,
                                             _target.transform.position.z);
    }
}
