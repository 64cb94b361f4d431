// Stand-in for the Steamworks wrapper (Steamworks); the Steam client is not rebuilt. The overlay
// request is written to standard output. Only the members that the scripts use.
using System;

namespace Steamworks
{
    public enum EActivateGameOverlayToWebPageMode
    {
        k_EActivateGameOverlayToWebPageMode_Default = 0
    }

    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL, EActivateGameOverlayToWebPageMode eMode)
        {
            Console.WriteLine("Steam overlay opens web page " + pchURL + " (" + eMode + ")");
        }
    }
}
