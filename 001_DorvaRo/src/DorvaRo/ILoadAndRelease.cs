namespace DorvaRo
{
    /// <summary>
    /// Lifecycle of an item view: Load on creation, Release on destruction, LEnable/LDisable when
    /// shown or hidden.
    /// </summary>
    public interface ILoadAndRelease
    {
        void Load();
        void Release();
        void LEnable();
        void LDisable();
    }
}
