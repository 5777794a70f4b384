/// <summary>
/// Static access point for seven services. Each property creates its service lazily on first
/// access: it builds the matching platform factory, calls RegisterSevice, casts the IService to the
/// specific interface and caches it in a static field. Later accesses return that same object. For
/// example, the first PublicService read builds PublicServicePlatform, gets a new
/// AndroidPublicService and stores it, and every later read returns it, so that service's Java
/// object is created only once. If a factory ever returned an object lacking the expected
/// interface, the cast would throw InvalidCastException and the field would stay null.
/// </summary>
public sealed class Services
{
    private static IPublicService _publicService;

    public static IPublicService PublicService
    {
        get 
        {
            if (_publicService == null) 
            {
                IServicePlatform publicPlatform = new PublicServicePlatform();
                IService publicService = publicPlatform.RegisterSevice();
                _publicService = (IPublicService)publicService;
            }
            return _publicService;  
        }
    }

    private static IGameService _gameService;

    public static IGameService GameService
    {
        get
        {
            if (_gameService == null)
            {
                IServicePlatform gamePlatform = new GameServicePlatform();
                IService gameService = gamePlatform.RegisterSevice();
                _gameService = (IGameService)gameService;
            }
            return _gameService;
        }
    }

    private static ILocalService _localService;

    public static ILocalService LocalService
    {
        get
        {
            if (_localService == null)
            {
                IServicePlatform localPlatform = new LocalServicePlatform();
                IService localService = localPlatform.RegisterSevice();
                _localService = (ILocalService)localService;
            }
            return _localService;
        }
    }

    private static IDownloadService _downloadService;

    public static IDownloadService DownloadService
    {
        get
        {
            if (_downloadService == null)
            {
                IServicePlatform downloadPlatform = new DownloadServicePlatform();
                IService downloadService = downloadPlatform.RegisterSevice();
                _downloadService = (IDownloadService)downloadService;
            }
            return _downloadService;
        }
    }

    private static IHistoryService _historyService;

    public static IHistoryService HistoryService
    {
        get
        {
            if (_historyService == null)
            {
                IServicePlatform historyPlatform = new HistoryServicePlatform();
                IService historyService = historyPlatform.RegisterSevice();
                _historyService = (IHistoryService)historyService;
            }
            return _historyService;
        }
    }

    private static IFirewareService _firewareService;

    public static IFirewareService FirewareService
    {
        get
        {
            if (_firewareService == null)
            {
                IServicePlatform firewarePlatform = new FirewareServicePlatfom();
                IService firewareService = firewarePlatform.RegisterSevice();
                _firewareService = (IFirewareService)firewareService;
            }
            return _firewareService;
        }
    }

    private static IUserService _userService;
    public static IUserService UserService
    {
        get
        {
            if (_userService == null)
            {
                IServicePlatform userPlatform = new UserServicePlatform();
                IService userService = userPlatform.RegisterSevice();
                _userService = (IUserService)userService;
            }
            return _userService;
        }
    }
}
