/*
 * Spins its object about its local z axis at speed degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 旋转
/// </summary>
public class RotateObj : MonoBehaviour
{
    public float speed = 50;
	
	void Start ()
    {
		
	}
	
	
	void Update ()
    {
        this.transform.Rotate(new Vector3(0f, 0f, 1), speed * Time.deltaTime);

	}
}
