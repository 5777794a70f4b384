/*
 * Keeps this object on a horizontal circle at its starting distance, in the direction of the
 * head's yaw, and copies only the head's roll. Start records the distance and the height, and
 * Update works out the target again every frame.
 */
using UnityEngine;

public class PicturePlayFllow : MonoBehaviour
{
    [SerializeField]
    Transform _mojingVRHead;
    Vector3 _targetDefaultPosition;
    Vector3 _targetPositionChange = new Vector3();
    float _xDistance;
    Vector3 _verticalPoint;
    void Start()
    {
        if (_mojingVRHead == null)
        { _mojingVRHead = HeadRaycast.Instance.m_MojingHead.transform; }
        _verticalPoint = new Vector3(_mojingVRHead.position.x, this.transform.position.y, _mojingVRHead.position.z);
        _xDistance = Vector3.Distance(_verticalPoint, this.transform.transform.position);
        _targetDefaultPosition = new Vector3(this.transform.transform.position.x, this.transform.transform.position.y, this.transform.transform.position.z);
    }

    void Update()
    {
        Vector3 headAngle = _mojingVRHead.eulerAngles;
        // Degrees become radians; at a yaw of 90° the target is x = distance, z = 0, measured from
        // the world origin and not from the head.
        float zDis = this._xDistance * Mathf.Cos(headAngle.y / 180 * Mathf.PI);
        float xDis = this._xDistance * Mathf.Sin(headAngle.y / 180 * Mathf.PI);

        _targetPositionChange.x = xDis;
        _targetPositionChange.y = _targetDefaultPosition.y;
        _targetPositionChange.z = zDis;
        // Lerp clamps t to 1, so after the first second of play the object moves straight to the
        // target each frame.
        this.transform.position = Vector3.Lerp(this.transform.position, _targetPositionChange, Time.time);
        headAngle.x = 0;
        headAngle.y = 0;
        this.transform.localRotation = Quaternion.Euler(headAngle);
    }
}
