// Not the Android ad bridge: a plain stand-in. It shows no ad; it prints "ad shown" and counts it.
public class ExternalAndroidController
{
    public enum GameType { GUANGGAOBAO }

    public static ExternalAndroidController Inter { get; } = new ExternalAndroidController();
    public GameType G_gameType = GameType.GUANGGAOBAO;
    public int adsShown;

    public void ObAd()
    {
        adsShown++;
        System.Console.WriteLine("ad shown");
    }
}
