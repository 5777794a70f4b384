/// <summary>
/// Factory whose RegisterSevice returns a new AndroidGameService on every call.
/// </summary>
public sealed class GameServicePlatform : IServicePlatform
{
    public IService RegisterSevice()
    {
        return new AndroidGameService();
    }
}
