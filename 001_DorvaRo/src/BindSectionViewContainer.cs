/*
 * Copies the section view names from bindSectionViews into a duplicate-free list once, on the
 * first Init, skipping empty names and this object's own name.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BFUIPanel))]
public class BindSectionViewContainer : MonoBehaviour
{
	public string[] bindSectionViews;

	private bool _IsInit = false;
	private List<string> _bindSectionViewList = new List<string> ();

	public List<string> _bindTempSectionViewList = new List<string> ();

	public List<string> BindSectionViewList{
		get{
			return _bindSectionViewList;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// Only the first call fills the list; later changes to bindSectionViews are ignored.
		if (_IsInit == true)
			return;

		_IsInit = true;

		if (bindSectionViews != null) {
			for (int i = 0; i < bindSectionViews.Length; i++) {
				AddBindView (bindSectionViews [i]);
			}
		}

	}

	/// <summary>
	/// Adds the bind view.
	/// </summary>
	/// <param name="otherViewName">Other view name.</param>
	public void AddBindView(string otherViewName)
	{
		// Ignores empty names, the object's own name and names already listed.
		if (otherViewName == this.gameObject.name || string.IsNullOrEmpty(otherViewName))
			return;

		if (_bindSectionViewList.Contains (otherViewName) == false) {
			_bindSectionViewList.Add (otherViewName);	
		}
	}

}
