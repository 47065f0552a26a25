/*
 * Derives the application's display and numeric version from the assembly version. It compares
 * that number with a server's version code to detect updates, and it locates the preset folder.
 * All members are static and read the executing assemblies on each call.
 */
using AndroidScreenCast.ServerComm;
using System;
using System.IO;
using System.Reflection;

namespace AndroidScreenCast
{
    public static class AppUtility
    {
        public static string AppVersion { get { return AppVersionToServerVersion(Assembly.GetAssembly(typeof(AppUtility))?.GetName().Version.ToString()); } }

        public static string paramProfileFolder
        {
            get
            {
                var folder_Profile = string.Empty;
                try
                {
                    // The folder is "ParameterPresets" beside the entry assembly. If resolving
                    // that path throws, an empty string is returned instead.
                    folder_Profile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "ParameterPresets");
                }
                catch { }

                return folder_Profile;
            }
        }

        public static bool HasUpdate(UpdateModel um)
        {
            // Both sides use the same integer encoding, so "1.02.03" compares as 10203.
            return um.versionCode > VersionToInt(AppVersion);
        }

        /// <summary>
        /// Needs at least three dot-separated parts, because fewer throw on indexing. Parts that
        /// cannot be parsed count as 0, and parts above 99 are capped so that each fits two digits.
        /// Example: "1.150.3" gives 1, 99, 3, which joins to "019903" and yields 19903.
        /// </summary>
        public static int VersionToInt(string _version)
        {
            var verSplit = _version.Trim().Split('.');
            var verIntArray = new int[3];

            for (int i = 0; i < verIntArray.Length; i++)
            {
                int.TryParse(verSplit[i], out verIntArray[i]);
            }

            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < verIntArray.Length; i++)
            {
                if (verIntArray[i] > 99)
                    verIntArray[i] = 99;
                sb.Append(verIntArray[i].ToString("00"));
            }

            int checkedVersion = 0;
            int.TryParse(sb.ToString(), out checkedVersion);
            return checkedVersion;
        }

        public static string AppVersionToServerVersion(string _version)
        {
            var verSplit = _version.Trim().Split('.');
            var verIntArray = new int[3];

            for (int i = 0; i < verIntArray.Length; i++)
            {
                int.TryParse(verSplit[i], out verIntArray[i]);
            }

            var skipedZeroStringArray = new string[3];
            for (int i = 0; i < skipedZeroStringArray.Length; i++)
            {
                if (i > 0) skipedZeroStringArray[i] = verIntArray[i].ToString("00");
                else skipedZeroStringArray[i] = verIntArray[i].ToString();
            }

            return string.Join(".", skipedZeroStringArray);
        }
    }
}
