/*
 * Turns raw text printed by adb commands into values: the adb and scrcpy version strings, a list
 * of devices, and the first IPv4 or MAC address found in shell output. Each method works only on
 * the string it is given and keeps no state. Output is split into lines on "\r\n" only, and empty
 * lines are dropped.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AndroidScreenCast
{
    public static class ADBResultProcessor
    {
        /// <summary>
        /// Needs at least three non-empty lines. The adb version is the text after "version" on the
        /// first line. The scrcpy version is the text after the first "as" on the third line.
        /// </summary>
        public static (string, string) Version(string rawResult)
        {
            var lines = rawResult.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            var adbVersion = lines[0].Split(new string[] { "version" }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            // The limit of 2 keeps any later "as" inside the returned text.
            var scrcpyVersion = lines[2].Split(new string[] { "as" }, 2, StringSplitOptions.RemoveEmptyEntries)[1].Trim();

            return (adbVersion, scrcpyVersion);
        }

        public static List<DeviceInfo> Devices_L(string rawResult)
        {
            var deviceOut = new List<DeviceInfo>();

            var lines = rawResult.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
            {
                // The header line and whitespace-only lines produce no entry.
                if (line.StartsWith("List of device"))
                {
                    continue;
                }
                var trimmed_line = line.Trim();
                if (string.IsNullOrEmpty(trimmed_line))
                {
                    // white spaced lines
                    continue;
                }
                // Lines that mention "offline" are skipped, so such devices never reach the list.
                if (line.Contains("offline"))
                {
                    continue;
                }

                // A device line needs a name, two or more spaces, then the metadata fields. For
                // example, "abc  device transport_id:3" gives the name "abc" and "device
                // transport_id:3".
                var result = trimmed_line.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);

                var device_name = result[0].Trim();

                var transport_Id = string.Empty;
                var authorized = true;
                var metadata = result[1].Trim().Split(' ');
                foreach (var item in metadata)
                {
                    if (item.StartsWith("transport"))
                    {
                        // Takes the text after the first ':' in the field, e.g. "transport_id:3"
                        // gives "3".
                        transport_Id = item.Split(':')[1];
                    }
                    if (item.Contains("unauthorized"))
                    {
                        authorized = false;
                    }
                }

                var transport_Id_int = -1;
                // TryParse writes 0 when it fails, so a missing or non-numeric transport id ends
                // up as 0, not -1.
                int.TryParse(transport_Id, out transport_Id_int);
                deviceOut.Add(new DeviceInfo(transport_Id_int, device_name) { authorized = authorized });
            }
            return deviceOut;
        }

        public static string Shell_ip_addr_inet_ip(string rawResult)
        {
            // Returns the first dotted quad in output order, or an empty string if there is none.
            // Octet values are not range-checked.
            var regex = new Regex(@"\d{1,3}(\.\d{1,3}){3}");
            var matches = regex.Matches(rawResult);

            if (matches.Count > 0)
                return matches[0].ToString();
            else
                return string.Empty;
        }

        public static string Shell_ip_addr_link_mac(string rawResult)
        {
            // Matches six hex pairs joined by ':' or '-'. The first match wins, and an empty
            // string means there was none.
            var regex = new Regex(@"([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})");
            var matches = regex.Matches(rawResult);

            if (matches.Count > 0)
                return matches[0].ToString();
            else
                return string.Empty;
        }
    }
}
