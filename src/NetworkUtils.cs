/// <summary>
/// Static shortcuts that read the cErrorHandler connection-error flag and run the cServerHelper
/// internet check.
/// </summary>
public static class NetworkUtils 
{
    public static bool IsConnectionError()
    {
        return Singleton<cErrorHandler>.Instance.connectionError;
    }

    public static bool IsInternetConnected()
    {
        return Singleton<cServerHelper>.Instance.CheckInternet();
    }
}
