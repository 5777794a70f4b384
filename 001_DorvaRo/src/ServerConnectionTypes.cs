/// <summary>
/// HTTP method of a server request; GET is the default.
/// </summary>
public enum DRequestMethodType
{
    GET,
    POST,
    PUT,
    DELETE,
}

/// <summary>
/// Called with the server's error reply when a request fails.
/// </summary>
public delegate void ErrorCallBack(ErrorVO errorVO);
