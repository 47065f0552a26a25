/*
 * Gives an About view the application version and the main website link. The version is read once,
 * at construction.
 */
using System;


namespace AndroidScreenCast
{
    public class AboutViewModel : ViewModelBase
    {
        private string _version;

        /// <summary>
        /// Raises a change notification only when the value differs ordinally.
        /// </summary>
        public string version { get { return _version; } set { if (string.Equals(_version, value, StringComparison.Ordinal)) return; _version = value; OnPropertyChanged("version"); } }
        public string websiteUrl { get { return AppSetting.MAIN_WEBSITE; } }

        public AboutViewModel()
        {
            version = AppUtility.AppVersion;
        }
    }
}
