/*
 * Holds the application's fixed version string, exposed through a read-only static property
 * returning "2.0".
 */
using System;
using Awesomium.Windows.Controls;
using System.Windows.Controls;
using Video_Player;
using System.Windows.Interop;

namespace Video_Player
{
    static class Mideo
    {
        public static string Version
        {
            get { return "2.0"; }
        }
    }
}
