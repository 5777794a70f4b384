/*
 * Builds an ordered, duplicate-free list of persistent view names to keep with this panel.
 * CommonPersistentView comes first, then the standard views turned on by the contain flags, then
 * the extra names from bindPersistentViews.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BFUIPanel))]
public class BindPersistViewContainer : MonoBehaviour 
{
	public string[] bindPersistentViews;

	private bool _IsInit = false;
	public bool containTopView = true;
	public bool containBottomView = true;
	public bool containWeatherView = true;
	public bool containTopStatusView = true;

	private List<string> _bindPersistentViewList = new List<string>();

	public List<string> BindPersistentViewList{
		get {
			return _bindPersistentViewList;
		}
	}

	public void Init()
	{
		// Runs once only; changing the flags or the array afterwards does not rebuild the list.
		if (_IsInit == true)
			return;

		_IsInit = true;
		// 需要常驻的页面(放在以下的位置，主要是为了层级)
		AddBindView("CommonPersistentView");

		if (containTopView) {
			AddBindView ("MainHeadView");
		}

		if (containBottomView) {
			AddBindView ("BottomView");
		}

		if (containWeatherView) {
			AddBindView ("WeatherView");
		}

		if (containTopStatusView) {
			AddBindView ("TopStatusView");
		}

		if (bindPersistentViews != null) {
			for (int i = 0; i < bindPersistentViews.Length; i++) {
				AddBindView (bindPersistentViews [i]);
			}
		}

	}

	/// <summary>
	/// Adds the bind view.
	/// </summary>
	/// <param name="otherViewName">Other view name.</param>
	public void AddBindView(string otherViewName)
	{
		// Skips empty names and this object's own name. A repeated name keeps its first position
		// in the list.
		if (otherViewName == this.gameObject.name || string.IsNullOrEmpty(otherViewName))
			return;

		if (_bindPersistentViewList.Contains (otherViewName) == false) {
			_bindPersistentViewList.Add (otherViewName);	
		}
	}
}
