/// <summary>
/// Quality grades of the device profile, lowest first: the numbers are compared and stored as ints
/// (0 also means "off", as for fog).
/// </summary>
public enum PQualityLevel
{
	Slow_Off = 0,
	Low_Default = 1,
	Mid = 2,
	High = 3,
}

/// <summary>
/// The settings a script, particle root, light or camera registers against in GameQualityManager.
/// </summary>
public enum PQualityType
{
	scene_d_memory_qs,
	uitex_memory_q,
	partical_memory_qs,
	character_memory_qs,
	other_memory_qs,
	lightmap_memory_qs,
	bg_audio_mem_qs,
	ui_audio_mem_qs,
	skill_audio_mem_qs,
	voice_audio_mem_qs,
	scene_audio_mem_qs,
	special_audio_mem_qs,
	script_qs,
	light_cull_layers,
	camera_cull_layers,
	scene_particale_qs,
	skill_partical_qs,
}

/// <summary>
/// Multisample antialiasing, valued as the sample count given to QualitySettings.antiAliasing.
/// </summary>
public enum QS_MSAA
{
	x1 = 1,
	x2 = 2,
	x4 = 4,
}
