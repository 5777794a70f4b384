/// <summary>
/// Panorama image kind of a tour scene (bftourSceneImage.type): six cube faces or one sphere image.
/// </summary>
public enum SkyBoxenum
{
	cube = 0,
	sphere = 1,
}
