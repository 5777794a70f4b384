/*
 * At start, finds the child named QuitAppBtn and hides it.
 */
using Horizon;
using UnityEngine;
using DorvaRo;

public class QuiteView : MonoBehaviour
{

	private BFButton _QuitView;

	void Start ()
	{
		_QuitView = Util.GetObjectExactMatch (gameObject,"QuitAppBtn").GetComponent<BFButton> ();
		_QuitView.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
