// Stand-in for the Android advert plugin class com.quatatia.gamead.playads, reached through
// AndroidJavaObject. It holds the statics that PlayMy sets (the URLs are only held: no network) and,
// for each method PlayMy calls, prints what the device would show. Like the plugin, it answers the game
// with a message to the object named in ObjectName: FullAdClose when its full-screen advert has been
// shown and closed, AdFinish after the exit advert.
using System;
using UnityEngine;

namespace com.quatatia.gamead
{
    public class playads
    {
        public static string ObjectName, GAME_SID, PREFER_KEY, PREFERENCE_KEY, AD_PID, AD_FULL;
        public static string MORE_GAME_URL, GAME_LIST_URL, GAME_IMG_URL_HEAD, GAME_AD_FILE_SHOW;
        public static int GAMEAD_ID;

        static void Show(string what) => Console.WriteLine("[advert] " + what);

        static void Answer(string method) => GameObject.Find(ObjectName)?.SendMessage(method, "");

        static void FullScreen()
        {
            Show("full-screen advert shown, then closed");
            Answer("FullAdClose");
        }

        public void init() { }
        public void DisplayAd(int pos) => Show("banner at position " + pos);
        public void CloseAd() => Show("banner closed");
        public void adInterstitialInit() => FullScreen();
        public void displayInterstitialad() => FullScreen();
        public void adInterstitialFree() => FullScreen();
        public void ShakePhone(int ms) => Show("vibration of " + ms + " ms");
        public void appStartRateActivity() => Show("rate page");
        public void gaShowMoreGame() => Show("more-games page");
        public void startShareActivity(string text) => Show("share sheet: " + text);

        public void AdSplash()
        {
            Show("exit advert");
            Answer("AdFinish");
        }
    }
}
