/// <summary>
/// Three static ad flags, all false at start, shared through the class.
/// </summary>
public static class AppControllerAds
{
    public static bool PutOffLogs;
    public static bool isAdmobIntLoading;
    public static bool isAdMobBannerShowing;
}
