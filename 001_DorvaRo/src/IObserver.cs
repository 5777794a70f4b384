/// <summary>
/// Observer of a subject (e.g. DownloadProgressSubject): OnUpdate gets progress, OnFinish the
/// completed item.
/// </summary>
public interface IObserver
{
    void OnUpdate(object obj);
    void OnFinish(object obj);
}
