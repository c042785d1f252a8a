/// <summary>
/// Holds the last scene, MainMenu or Race, and a banner flag starting true.
/// </summary>
public enum LastScene { MainMenu, Race }

public static class AppConstants
{
    public static LastScene lastScene;
    public static bool shouldAllowBanner = true;
}
