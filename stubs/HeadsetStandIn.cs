// Stand-in for adb.exe and scrcpy.exe with one Android VR headset attached, for the tests: no
// headset, adb device or Windows program can be had here. It answers adb as WinProcessExecuter
// returns adb's output on Windows (lines joined by CRLF) and records each scrcpy run.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace AndroidScreenCast.Stubs
{
    public class HeadsetStandIn : IProcessExecuter
    {
        public readonly string usbSerial;
        public readonly string ipAddress;
        public readonly string macAddress;

        // Set by the caller, as the user would: the cable, and the PC accepted on the headset.
        public bool cablePlugged = true;
        public bool acceptedOverUsb;
        public bool acceptedOverWifi;

        // Set by adb: the port the headset listens on after tcpip, and the Wi-Fi connection.
        public string listenPort;
        public bool wifiConnected;

        public readonly List<string> adbCalls = new List<string>();
        public readonly List<string> scrcpyRuns = new List<string>();

        public HeadsetStandIn(string _usbSerial, string _ipAddress, string _macAddress)
        {
            usbSerial = _usbSerial;
            ipAddress = _ipAddress;
            macAddress = _macAddress;
        }

        private string wifiName { get { return ipAddress + ":" + listenPort; } }

        public Task<string> ExecuteProcess(ProcessStartInfo startInfo, bool redirect = true)
        {
            if (startInfo.FileName.EndsWith("scrcpy.exe"))
            {
                scrcpyRuns.Add(startInfo.Arguments);
                return Task.FromResult(string.Empty);
            }

            adbCalls.Add(startInfo.Arguments);
            var args = startInfo.Arguments.Split(' ');
            var lines = new List<string>();

            if (startInfo.Arguments == "devices -l")
            {
                lines.Add("List of devices attached");
                if (cablePlugged) lines.Add(DeviceLine(usbSerial, acceptedOverUsb, 1));
                if (wifiConnected) lines.Add(DeviceLine(wifiName, acceptedOverWifi, 2));
            }
            else if (args[0] == "connect")
            {
                if (args[1] == wifiName) wifiConnected = true;
            }
            else if (args[0] == "kill-server")
            {
                wifiConnected = false;
            }
            else if (args[0] == "-s" && IsUsable(args[1]))
            {
                if (args[2] == "tcpip") listenPort = args[3];
                else if (startInfo.Arguments.EndsWith(" shell ip addr show wlan0"))
                {
                    lines.Add("30: wlan0: <BROADCAST,MULTICAST,UP,LOWER_UP> mtu 1500 qdisc mq state UP group default qlen 3000");
                    lines.Add("    link/ether " + macAddress + " brd ff:ff:ff:ff:ff:ff");
                    lines.Add("    inet " + ipAddress + "/24 scope global wlan0");
                    lines.Add("       valid_lft forever preferred_lft forever");
                }
            }

            return Task.FromResult(lines.Count == 0 ? string.Empty : string.Join("\r\n", lines) + "\r\n");
        }

        // adb only reaches a device that is listed and has accepted the PC.
        private bool IsUsable(string serial)
        {
            return (serial == usbSerial && cablePlugged && acceptedOverUsb) || (serial == wifiName && wifiConnected && acceptedOverWifi);
        }

        private static string DeviceLine(string serial, bool accepted, int transportId)
        {
            return serial.PadRight(22) + " " + (accepted ? "device" : "unauthorized") + " product:vr_headset model:VR_Headset device:vr_headset transport_id:" + transportId;
        }
    }
}
