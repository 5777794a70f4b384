/*
 * Chooses per-device graphics and memory quality and applies it to Unity settings and to
 * individual objects. The data classes describe one device's quality profile: a memory detail, and
 * a render detail holding quality level, MSAA, render switches, particle thresholds, script level
 * and cull-layer lists. GameQualityManager reads the current profile from
 * App.DataMgr.QualitySettingData through CurDeviceInfo. Each getter walks the nested fields and
 * falls back to an automatically chosen level when any link is null. Objects call the Register
 * methods with their own level, and the manager then deactivates them, edits culling masks, or,
 * for memory types, returns a comparison result.
 */
using UnityEngine;

/// <summary>
/// Holds an array of per-device profiles plus default memory and render details. Nothing in this
/// class picks among them; the chosen entry is read from App.DataMgr.QualitySettingData.
/// </summary>
public class DeviceInfo
{
	public DeviceQualityInfo[] device;
	public DeviceMemoryQualityDetail[] default_memory_qs_detail;
	public DeviceRenderQualityDetail[] default_render_qs_detail;
}

/// <summary>
/// One device's profile. The two detail objects are what the getters read, so a null
/// detail_memory_qs or detail_render_qs sends every getter in that group to its automatic fallback.
/// </summary>
public class DeviceQualityInfo
{
	public string deviceName;
	public string detailName;
	public string memory_qs_name;
	public string render_qs_name;
	public DeviceMemoryQualityDetail detail_memory_qs;
	public DeviceRenderQualityDetail detail_render_qs;
}

[System.Serializable]
public class DeviceMemoryQualityDetail
{
	public string memory_qs_name;
	public MemorySettingInfo memory_qs_info;
}

[System.Serializable]
public class DeviceRenderQualityDetail
{
	public string render_qs_name;
	public ParticaleSettingInfo particale_setting_qs;
	public QualitySettingInfo quality_setting_qs;
	public RenderSettingInfo render_setting_qs;
	public OtherQsSettingInfo other_setting_qs;
	public CullLayerSettingInfo culllayer_setting_qs;
}

//内存设置
public class AudioMemory
{
	public int bg_audio_mem_qs;
	public int ui_audio_mem_qs;
	public int skill_audio_mem_qs;
	public int voice_audio_mem_qs;
	public int scene_audio_mem_qs;
	public int special_audio_mem_qs;
}

/// <summary>
/// Memory limits per asset group, each an int that the getters cast to PQualityLevel. The audio
/// groups sit one level deeper in audio_memory_qs and fall back separately when that object is
/// null.
/// </summary>
public class MemorySettingInfo
{
	public AudioMemory audio_memory_qs;
	public int scene_d_memory_qs;
	public int uitex_memory_qs;
	public int partical_memory_qs;
	public int character_memory_qs;
	public int other_memory_qs;
	public int lightmap_memory_qs;
}


//渲染设置

public class ParticaleSettingInfo
{
	public ParticalQualityDetail scene_particale_qs;
	public ParticalQualityDetail skill_partical_qs;
}

/// <summary>
/// partical_show_qs is the threshold that RegisterParticleLevel compares against a particle root's
/// own level.
/// </summary>
public class ParticalQualityDetail
{
	public int partical_show_qs;

	public float minSize = -1;
	public float maxSize = -1;
	public float minEmission = -1;
	public float maxEmission = -1;
}

/// <summary>
/// quality_level is passed to QualitySettings.SetQualityLevel as an index after a round trip
/// through QualityLevel. quality_msaa is clamped to 1..4 before it becomes the anti-aliasing sample
/// count.
/// </summary>
public class QualitySettingInfo
{
	public int quality_level;
	public int quality_msaa;
}

public class RenderSettingInfo
{
	/// <summary>
	/// A value of -1 here leaves Shader.globalMaximumLOD untouched, the same as a missing
	/// render_setting_qs. Any other value is clamped to 100..600.
	/// </summary>
	public int shader_global_lod_qs;
	public int fog_qs;
	public int reflection_qs;
	public int dynamic_light_qs;
	public int bloom_qs;
	public int late_effect_qs;
}

/// <summary>
/// Each string is a comma-separated list of layer names split by RegisterCullLayers. Names are not
/// trimmed, so each must match a layer name exactly.
/// </summary>
public class CullLayerSettingInfo
{
	public string light_cull_layers;
	public string camera_cull_layers;
	public string light_not_cull_layers;
	public string camera_not_cull_layers;
}

public class OtherQsSettingInfo
{
	/// <summary>
	/// script_qs is the threshold for RegisterRenderScriptLevel; tex_merge_qs and mesh_baker_qs are
	/// read back by their public getters.
	/// </summary>
	public int script_qs;
	public int tex_merge_qs;
	public int mesh_baker_qs;
}

#region 管理脚本

/// <summary>
/// All configuration lives in App.DataMgr.QualitySettingData, and the only state held here is the
/// one-time init flag.
/// </summary>
public class GameQualityManager : DorvaRo.MagicTtSingleton<GameQualityManager>
{
    private bool _initializedGameSettings = false; 
	
	/// <summary>
	/// Every getter below reads through this property, so replacing _curDeviceInfo changes their
	/// results at once. Settings already applied by RegisterCommonQualitySetting are not redone.
	/// </summary>
	private DeviceQualityInfo CurDeviceInfo
	{
		get{return App.DataMgr.QualitySettingData._curDeviceInfo;}
		set{	App.DataMgr.QualitySettingData._curDeviceInfo = value;}
	}
	
	public void Start()
	{
		InitQualitySettings ();
	}

    public void InitQualitySettings()
    {
        // The flag turns repeated calls into no-ops, so the common settings are applied once
        // through this path. RegisterCommonQualitySetting itself is public and has no guard.
        if (_initializedGameSettings)
            return;

        _initializedGameSettings = true;

		RegisterCommonQualitySetting();
    }

	public void RegisterCommonQualitySetting ()
	{
		// The QualityLevel value, whether from the profile or chosen automatically, is used as the
		// index into Unity's quality levels.
		QualitySettings.SetQualityLevel ((int)quality_level ());
		// The clamp keeps the sample count between 1 and 4; for example, a profile value of 8
		// becomes 4 and 0 becomes 1.
		QualitySettings.antiAliasing = Mathf.Clamp ((int)quality_msaa (), 1, 4);
		
		int shader_LOD = shader_global_lod_qs ();
		// -1 from the getter means no render profile, and the global LOD is left as it was.
		// Otherwise a profile value of 800 is clamped to 600 and 50 to 100.
		if (shader_LOD != -1)
			Shader.globalMaximumLOD = Mathf.Clamp (shader_LOD, 100, 600);
		
		// Fog is only ever switched off here, at Slow_Off; other levels leave RenderSettings.fog
		// as the scene set it.
		if(fog_qs()== PQualityLevel.Slow_Off){
			RenderSettings.fog = false;
		}		
	}	
	
	/******** 注册内存策略 ********/
	public bool RegisterMemoryLevel (PQualityType type, PQualityLevel thisLvl)
	{
		// Mid is only an initial value: every listed case overwrites it, and the default case sets
		// Low_Default.
		PQualityLevel needLvl = PQualityLevel.Mid;
		switch(type)
		{
			case PQualityType.scene_d_memory_qs:
				needLvl = scene_d_memory_qs ();
				break;
			case PQualityType.uitex_memory_q:
				needLvl = uitex_memory_q ();
				break;
			case PQualityType.partical_memory_qs:
				needLvl = partical_memory_qs ();
				break;
			case PQualityType.character_memory_qs:
				needLvl = character_memory_qs ();
				break;
			case PQualityType.other_memory_qs:
				needLvl = other_memory_qs ();
				break;
			case PQualityType.lightmap_memory_qs:
				needLvl = lightmap_memory_qs ();
				break;
			case PQualityType.bg_audio_mem_qs:
				needLvl = bg_audio_mem_qs ();
				break;
			case PQualityType.ui_audio_mem_qs:
				needLvl = ui_audio_mem_qs ();
				break;
			case PQualityType.skill_audio_mem_qs:
				needLvl = skill_audio_mem_qs ();
				break;
			case PQualityType.voice_audio_mem_qs:
				needLvl = voice_audio_mem_qs ();
				break;
			case PQualityType.scene_audio_mem_qs:
				needLvl = scene_audio_mem_qs ();
				break;
			case PQualityType.special_audio_mem_qs:
				needLvl = special_audio_mem_qs ();
				break;
			default:
				needLvl = PQualityLevel.Low_Default;
				break;
		}
		// The enums are compared by their underlying ints, and the result is true only when the
		// needed level is strictly below the given level. For example, needed 1 and given 2
		// returns true, while needed 2 and given 2 returns false.
		int needLvlInt = System.Convert.ToInt32 (needLvl);	
		int thisLvlInt = System.Convert.ToInt32 (thisLvl);	
		return needLvlInt < thisLvlInt;
	}

	public void RegisterRenderScriptLevel (MonoBehaviour script, PQualityType type, PQualityLevel thisLvl)
	{
		// All three conditions must hold. Only script_qs requests act, the configured level must
		// be strictly below the script's level, and a null script is skipped.
		if(type == PQualityType.script_qs && script_qs()<thisLvl && script != null)
		{
			// The whole GameObject is deactivated, not only the component, and nothing here
			// reactivates it later.
			script.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the cull-list layers from a light's or camera's culling mask, and adds the not-cull
	/// list layers back to it.
	/// </summary>
	public void RegisterCullLayers (GameObject obj, PQualityType type)
	{
		if(obj == null)
			return;

		switch(type)
		{
		case PQualityType.light_cull_layers:
			// Only a Light on obj itself is used; without one, nothing changes.
			Light light = obj.GetComponent<Light>();
			if(light == null)
				return;
			
			string cullLayers = light_cull_layers();
			if(cullLayers != null)
			{
				// For example, "A,B" clears the bits for layers A and B. A null list leaves the
				// mask as it is.
				string[] cullLayerStrs = cullLayers.Split(new char[1]{','});
				for(int i=0;i<cullLayerStrs.Length;i++)
				{
					light.cullingMask &= ~(1 << LayerMask.NameToLayer(cullLayerStrs[i]));
				}
			}
			
			// Not-cull layers are added after the cull layers are cleared, so a layer named in
			// both lists ends up included.
			string notCullLayers = light_not_cull_layers();
			if(notCullLayers != null)
			{
				string[] notCullLayerStrs = notCullLayers.Split(new char[1]{','});
				for(int i=0;i<notCullLayerStrs.Length;i++)
					light.cullingMask |= (1 << LayerMask.NameToLayer(notCullLayerStrs[i]));
			}
			
			break;
		case PQualityType.camera_cull_layers:
			// The camera path repeats the same two steps. Other PQualityType values match no case
			// and change nothing.
			Camera camera = obj.GetComponent<Camera>();
			if(camera == null)
				return;
			
			string cameraCullLayers = camera_cull_layers();
			if(cameraCullLayers != null)
			{
				string[] cullLayerStrs = cameraCullLayers.Split(new char[1]{','});
				for(int i=0;i<cullLayerStrs.Length;i++)
				{
					camera.cullingMask &= ~(1 << LayerMask.NameToLayer(cullLayerStrs[i]));
				}
			}
			
			string cameraNotCullLayers = camera_not_cull_layers();
			if(cameraNotCullLayers != null)
			{
				string[] notCullLayerStrs = cameraNotCullLayers.Split(new char[1]{','});
				for(int i=0;i<notCullLayerStrs.Length;i++)
					camera.cullingMask |= (1 << LayerMask.NameToLayer(notCullLayerStrs[i]));
			}
			break;
		}
	}
	
	public void RegisterParticleLevel (GameObject particleRoot, PQualityType type, PQualityLevel thisLvl)
	{
		// Types other than scene and skill particles leave the detail null, so nothing changes; a
		// missing particle profile has the same effect.
		ParticalQualityDetail particalDetail = null;
		switch(type)
		{
		case PQualityType.scene_particale_qs:
			particalDetail = scene_particale_qs();
			break;
		case PQualityType.skill_partical_qs:
			particalDetail = skill_partical_qs();
			break;
		}
		
		if(particalDetail!=null)
		{
			int showLvlQsInt = particalDetail.partical_show_qs;
			int thisLvlQsInt = System.Convert.ToInt32(thisLvl);
			// The direction is the reverse of RegisterRenderScriptLevel: here the root is hidden
			// when the configured threshold is above the object's level. For example, threshold 2
			// and level 1 hides it, while threshold 1 and level 2 keeps it.
			if(showLvlQsInt > thisLvlQsInt)
			{
				particleRoot.SetActive(false);
			}
		}
	}

#endregion




#region 配置获取
	/// <summary>
	/// Any missing link in the chain falls back to the automatically chosen level. Otherwise the
	/// profile int is cast to QualityLevel without a check.
	/// </summary>
	public QualityLevel quality_level ()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.quality_setting_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
		}
		return (QualityLevel)CurDeviceInfo.detail_render_qs.quality_setting_qs.quality_level;
	}
	
	public QS_MSAA quality_msaa ()
	{
		// This also falls back when render_setting_qs is null, although only quality_setting_qs is
		// read on the other path.
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null || CurDeviceInfo.detail_render_qs.quality_setting_qs == null)
		{
			QualityLevel level = App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
			// The automatic fallback gives x2 for Good, x1 for Fast or Fastest, and x4 for every
			// other level, Simple included.
			if(level == QualityLevel.Good)
				return QS_MSAA.x2;
			else if(level == QualityLevel.Fast || level == QualityLevel.Fastest)
				return QS_MSAA.x1;
			
			return QS_MSAA.x4;
		}
		return (QS_MSAA)CurDeviceInfo.detail_render_qs.quality_setting_qs.quality_msaa;
	}
    public int shader_global_lod_qs()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
		{
			// -1 is the sentinel that RegisterCommonQualitySetting checks to leave the shader LOD
			// unchanged.
			return -1;
		}

        return CurDeviceInfo.detail_render_qs.render_setting_qs.shader_global_lod_qs;
	}
    public PQualityLevel fog_qs()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
		{
			// When render settings are missing, the automatically chosen quality level is mapped
			// onto PQualityLevel through GetAutoQualityLevelTranslate.
			return GetAutoQualityLevelTranslate();
		}
		return (PQualityLevel)CurDeviceInfo.detail_render_qs.render_setting_qs.fog_qs;
	}

	public PQualityLevel reflection_qs()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
		{
			return GetAutoQualityLevelTranslate();
		}
		return (PQualityLevel)CurDeviceInfo.detail_render_qs.render_setting_qs.reflection_qs;
	}

	public PQualityLevel dynamic_light_qs()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
		{
			return GetAutoQualityLevelTranslate();
		}
		return (PQualityLevel)CurDeviceInfo.detail_render_qs.render_setting_qs.dynamic_light_qs;
	}

	public PQualityLevel late_effect_qs()
	{
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
		{
			return GetAutoQualityLevelTranslate();
		}
		return (PQualityLevel)CurDeviceInfo.detail_render_qs.render_setting_qs.late_effect_qs;
	}

    public string light_cull_layers()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
		{
			// null tells RegisterCullLayers to leave that part of the mask alone.
			return null;
		}
		return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.light_cull_layers;
	}

    public string camera_cull_layers()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
		{
			return null;
		}
		return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.camera_cull_layers;
	}

    public string light_not_cull_layers()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
		{
			return null;
		}
		return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.light_not_cull_layers;
	}

    public string camera_not_cull_layers()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
		{
			return null;
		}
        return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.camera_not_cull_layers;
	}

    public PQualityLevel tex_merge_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
		{
			return GetAutoQualityLevelTranslate();
		}
        return (PQualityLevel)CurDeviceInfo.detail_render_qs.other_setting_qs.tex_merge_qs;
	}

    public PQualityLevel mesh_baker_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
		{
			return GetAutoQualityLevelTranslate();
		}
        return (PQualityLevel)CurDeviceInfo.detail_render_qs.other_setting_qs.mesh_baker_qs;
	}

    public PQualityLevel script_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
		{
			// With no profile this follows the automatic translation; for example, an auto level
			// of Fantastic gives High.
			return GetAutoQualityLevelTranslate();
		}
        return (PQualityLevel)CurDeviceInfo.detail_render_qs.other_setting_qs.script_qs;
	}


    private ParticalQualityDetail scene_particale_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.particale_setting_qs == null)
		{
			// A null here makes RegisterParticleLevel skip the object.
			return null;
		}
		return CurDeviceInfo.detail_render_qs.particale_setting_qs.scene_particale_qs;
	}
	
    private ParticalQualityDetail skill_partical_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.particale_setting_qs == null)
		{
			return null;
		}
        return CurDeviceInfo.detail_render_qs.particale_setting_qs.skill_partical_qs;
	}

    private PQualityLevel scene_d_memory_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			// Without a memory profile, the automatically chosen memory level is used directly.
			// With one, the profile value is treated as a limit and passed through
			// GetUsedMemoryLvl.
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.scene_d_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
    }

    private PQualityLevel uitex_memory_q()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.uitex_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}

    private PQualityLevel partical_memory_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.partical_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}

    private PQualityLevel character_memory_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.character_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}

    private PQualityLevel other_memory_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.other_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}

    private PQualityLevel lightmap_memory_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.lightmap_memory_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}
	
    private PQualityLevel bg_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			// The audio getters also need audio_memory_qs. If only that object is missing, they
			// fall back while the non-audio memory getters still read the profile.
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.bg_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}

    private PQualityLevel ui_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.ui_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}
	
    private PQualityLevel skill_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null|| CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.skill_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}
	
    private PQualityLevel voice_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.voice_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
	}
	
    private PQualityLevel scene_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.scene_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
    }
	
    private PQualityLevel special_audio_mem_qs()
    {
		if(CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null|| CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
		{
			return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
		}
		PQualityLevel limitLvl = (PQualityLevel)CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.special_audio_mem_qs;
		return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(limitLvl);
    }
#endregion

	/// <summary>
	/// Maps quality levels onto four PQualityLevel steps: Fastest becomes Slow_Off, Simple and Fast
	/// become Low_Default, and Beautiful and Fantastic become High. Any other value, such as Good,
	/// becomes Mid.
	/// </summary>
	private PQualityLevel GetAutoQualityLevelTranslate()
	{
		QualityLevel qm = App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
		if(qm == QualityLevel.Fastest)
			return PQualityLevel.Slow_Off;
		else if(qm == QualityLevel.Simple || qm == QualityLevel.Fast)
			return PQualityLevel.Low_Default;
		else if(qm == QualityLevel.Beautiful || qm == QualityLevel.Fantastic)
			return PQualityLevel.High;
		
		return PQualityLevel.Mid;
	}
}
