/*
 * Declares the WPF application class and a helper that finds the folder holding the entry
 * assembly, which is used to locate bundled tools.
 */
using System.Windows;

namespace AndroidScreenCast.WPFApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    public static class WinAppUtility
    {
        public static string GetCurrentExePath()
        {
            return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        }
    }
}
