// Stand-in for the Xbox Guide and Gamer services of XNA's Microsoft.Xna.Framework.GamerServices
// (marketplace, sign-in, system message boxes and the trial state), which exist only on the
// console and are not rebuilt here. The game stays unpaid: it is always in trial mode (only a
// test's own call may switch that off), no gamer is ever signed in, and each request to the
// Guide prints one line saying what was asked and changes nothing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IronCore4Player.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        Alert
    }

    public static class Guide
    {
        /// <summary>
        /// The game is not bought here, so this is true; only a test may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// No system overlay ever opens.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide: marketplace asked for by " + player + "; the game stays in trial");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Guide: sign-in asked for (" + paneCount + " pane, online only: " + onlineOnly + "); no gamer signs in");
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("Guide: message box \"" + title + "\": " + text);
            return null;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class Gamer
    {
        public string Gamertag { get; } = "";

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    /// <summary>
    /// Nobody is signed in on any pad.
    /// </summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
