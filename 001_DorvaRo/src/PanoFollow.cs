/*
 * Keeps a panorama object circling the VR head at a fixed horizontal distance, turned to the
 * head's yaw, while the head's pitch is in one range. Outside that range the reset buttons and
 * center cross are shown and the object stays where it is. The distance and height are measured
 * once in Start.
 */
using UnityEngine;

public class PanoFollow : MonoBehaviour 
{
	Transform _mojingVRHead;
	Transform _target;
	Vector3 _targetDefaultPosition;
	float _xDistance;
	Vector3 _verticalPoint;
	Transform _buttons;
	Vector3 _targetPositionChange = new Vector3();

	public void SetEnable(bool isEnabled)
	{
		

		if (isEnabled)
		{
			var confirmationView = GameObject.Find("ConfirmationView");
			// Enabling is refused while an object named "ConfirmationView" is found; disabling
			// always goes through.
			if (!confirmationView)
			{
				this.enabled = isEnabled;
			}
		}
		else
		{
			this.enabled = isEnabled;
		}

	}

	void Start () 
	{
		

		_mojingVRHead = GameObject.Find ("MojingVrHead").transform;
		
		_target = transform;
		_buttons = GameObject.Find("PanoReset").transform;

		_verticalPoint = new Vector3(_mojingVRHead.position.x, _target.position.y, _mojingVRHead.position.z);
		// Horizontal distance: the head's position is brought down to the target's height before
		// measuring.
		_xDistance = Vector3.Distance(_verticalPoint, _target.transform.position);
		_targetDefaultPosition = new Vector3(_target.transform.position.x, _target.transform.position.y, _target.transform.position.z);
	}

    
	void LateUpdate () 
	{
		//follow head Y rotation
		Vector3 mVRHeadRotation = _mojingVRHead.eulerAngles;
		
		//compute x position change based on angle, since x distance etc. won't change
		float zPositionChange = _xDistance * Mathf.Cos(mVRHeadRotation.y/180f*Mathf.PI);
		// Converts yaw from degrees to radians; e.g. distance 2 and yaw 90 give x 2 and z 0. The
		// result is used as a world position, not added to the head's position.
		float xPositionChange = _xDistance * Mathf.Sin(mVRHeadRotation.y/180f*Mathf.PI);
		_targetPositionChange.x = xPositionChange;
		_targetPositionChange.y = _targetDefaultPosition.y;
		_targetPositionChange.z = zPositionChange;
		
		//change the local rotation of the 360 image and cross hair
		mVRHeadRotation.x = 0;
		mVRHeadRotation.z = 0;


        
		// Following runs for local pitch strictly between 0 and 30, or above 200. A pitch of
		// exactly 0 falls into the else branch.
		if (_mojingVRHead.localEulerAngles.x < 30 && _mojingVRHead.localEulerAngles.x > 0 || _mojingVRHead.localEulerAngles.x > 200)
		{

			if (_buttons.gameObject.activeSelf)
			{
				_buttons.gameObject.SetActive(false);
			}

			CenterCross.Instance.SetVisible(false);

			_target.position = _targetPositionChange;
			_target.localRotation = Quaternion.Euler(mVRHeadRotation );
		}
		else
		{
			if (!_buttons.gameObject.activeSelf)
			{
				_buttons.gameObject.SetActive(true);
				CenterCross.Instance.SetVisible(true);
			}

		}
		
	}
}
