using JsonFx.Json;

/// <summary>
/// Extra data of a jump to the host (clickToNative), sent as JSON. addtionType tells what the
/// host should do with the resource.
/// </summary>
public class JumpAdditionalData
{
    public enum JumpAddtionType
    {
        InstallAPK,
    }

    public int addtionType;
    public string resId;
    public int resType;
    public string resTitle;

    public JumpAdditionalData(JumpAddtionType type)
    {
        addtionType = (int)type;
    }

    public string ToJson()
    {
        return JsonWriter.Serialize(this);
    }
}
