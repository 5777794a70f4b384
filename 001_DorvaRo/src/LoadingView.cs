/*
 * Shows unzip progress as a whole percent. UpdateProgress calls Start first, so the text is found
 * even if Unity's Start has not run yet.
 */
using Horizon;
using UnityEngine;
using UnityEngine.UI;

public class LoadingView : BaseView
{
    private Text _ProgressText;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(LoadingViewAction).Name);
    }

	private bool isStart=false;
	public void Start(){
		if (isStart) {
			return;
		}
		isStart = true;
		_ProgressText = Util.GetObjectExactMatch(gameObject, "ProgressText").GetComponent<Text>();
	}

    public void UpdateProgress(float progress)
    {
		Start ();
        // Example: 0.456 shows " 46%".
        _ProgressText.text = string.Format(" {0:f0}%", progress * 100f);
    }
}
