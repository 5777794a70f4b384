/*
 * Registers itself at Start with App.QualityMgr as a script_qs object at level _EnableStartLevel,
 * which defaults to Mid.
 */
using UnityEngine;

public class RenderQualityLevel : MonoBehaviour
{
	public PQualityLevel _EnableStartLevel = PQualityLevel.Mid;

    private void Start()
    {
		App.QualityMgr.RegisterRenderScriptLevel(this, PQualityType.script_qs, _EnableStartLevel);
    }
}
