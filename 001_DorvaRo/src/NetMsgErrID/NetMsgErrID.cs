namespace NetMsgErrID
{
    /// <summary>
    /// Network message error codes; 0 means the message carried no error.
    /// </summary>
    class NetMsgErrID
    {
	    /// <summary>
	    ///   无错误
	    /// </summary>
	    public const int ERR_NO = 0;
    }
}
