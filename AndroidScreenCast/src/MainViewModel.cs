/*
 * Holds the casting window's state: the listed devices, the chosen device and the chosen preset,
 * each raising a change notice when set. SetAdbBaseProcess and SetScrcpyBaseProcess must be called
 * before any adb or scrcpy call, because Execute reads FileName and WorkingDirectory from them.
 * RefreshDevices parses "devices -l" and fills in addresses for USB entries. InitActiveDevice
 * picks one of those entries, and SetupTcpipPort and ADBConnectWifi move it to Wi-Fi. A further
 * RefreshDevices has to list the Wi-Fi entry before UpdateActiveDeviceToWifi can swap it in, and
 * RunScrcpy then casts to the named device.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace AndroidScreenCast
{
    /// <summary>
    /// Runs adb and scrcpy through ProcessExecution, each call with the file and working folder of
    /// the base process that the window sets, and keeps the devices that adb lists.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Only FileName and WorkingDirectory are read from these; each call builds a fresh
        /// ProcessStartInfo, so arguments never pile up on the shared one.
        /// </summary>
        private ProcessStartInfo adbBaseProcess;
        private ProcessStartInfo scrcpyBaseProcess;
        private DeviceInfo _activeDevice;
        private List<DeviceInfo> _deviceList = new List<DeviceInfo>();
        /// <summary>
        /// The default preset is the first entry of the static list, so that list must be non-empty
        /// when a view model is constructed.
        /// </summary>
        private CastParameter _selectedParam = AppSetting.DEFAULT_PARAM_LIST[0];

        /// <summary>
        /// Each setter returns early when the new value equals the old one, so bindings are
        /// notified only on a real change.
        /// </summary>
        public DeviceInfo activeDevice { get { return _activeDevice; } set { if (_activeDevice == value) return; _activeDevice = value; OnPropertyChanged("activeDevice"); } }
        /// <summary>
        /// RefreshDevices replaces the list rather than changing it in place, which is what lets
        /// the setter's change check fire.
        /// </summary>
        public List<DeviceInfo> deviceList { get { return _deviceList; } set { if (_deviceList == value) return; _deviceList = value; OnPropertyChanged("deviceList"); } }
        /// <summary>
        /// The shared static list is returned directly and never raises a notice.
        /// </summary>
        public List<CastParameter> paramList { get { return AppSetting.DEFAULT_PARAM_LIST; } }
        public CastParameter selectedParam { get { return _selectedParam; } set { if (_selectedParam == value) return; _selectedParam = value; OnPropertyChanged("selectedParam"); } }

        public void SetAdbBaseProcess(ProcessStartInfo startInfo)
        {
            adbBaseProcess = startInfo;
        }

        public void SetScrcpyBaseProcess(ProcessStartInfo startInfo)
        {
            scrcpyBaseProcess = startInfo;
        }

        /// <summary>
        /// Only USB entries get their addresses and serialNumber filled in; Wi-Fi entries keep what
        /// Devices_L gave them. The list is published only after every entry is filled, so bindings
        /// never see half-filled devices.
        /// </summary>
        public async Task RefreshDevices()
        {
            var devices = ADBResultProcessor.Devices_L(await ExecuteAdb("devices -l"));

            foreach (var device in devices.Where(d => d.isUsb))
            {
                // Each USB device costs one extra adb shell call, and these calls run one after
                // another.
                var ipAddr = await ExecuteAdb("-s " + device.deviceName + " shell ip addr show wlan0");
                // For a device that has not accepted the PC, adb returns an error line, and the
                // readers then give empty strings rather than throwing.
                device.ipAddress = ADBResultProcessor.Shell_ip_addr_inet_ip(ipAddr);
                device.macAddress = ADBResultProcessor.Shell_ip_addr_link_mac(ipAddr);
                device.serialNumber = device.deviceName;
            }

            deviceList = devices;
        }

        public void InitActiveDevice()
        {
            // activeDevice becomes null when no USB entry is listed.
            activeDevice = deviceList.FirstOrDefault(d => d.isUsb);
        }

        public bool IsDeviceConnected(string deviceName)
        {
            return deviceList.Any(d => d.deviceName == deviceName);
        }

        /// <summary>
        /// IsDeviceConnected also counts unauthorized entries; this check additionally requires
        /// authorized.
        /// </summary>
        public bool IsDeviceAuthorised(string deviceName)
        {
            return deviceList.Any(d => d.deviceName == deviceName && d.authorized);
        }

        public Task SetupTcpipPort()
        {
            // Uses serialNumber rather than deviceName, so it still targets the USB serial after
            // UpdateActiveDeviceToWifi has set deviceName to ip:port.
            return ExecuteAdb("-s " + activeDevice.serialNumber + " tcpip " + AppSetting.CONNECT_PORT);
        }

        public Task ADBConnectWifi(string ipAddress, string port)
        {
            return ExecuteAdb("connect " + ipAddress + ":" + port);
        }

        /// <summary>
        /// The Wi-Fi entry replaces the USB one and keeps the addresses and serial found over USB.
        /// </summary>
        public void UpdateActiveDeviceToWifi()
        {
            var wifiDevice = deviceList.First(d => d.deviceName == activeDevice.ipAddress + ":" + AppSetting.CONNECT_PORT);
            // A new instance, rather than an edit of the old one, makes the setter's change check
            // fire. authorized comes from the Wi-Fi entry, so it reflects the Wi-Fi connection.
            activeDevice = new DeviceInfo(wifiDevice.transportId, wifiDevice.deviceName, activeDevice.ipAddress, activeDevice.macAddress, activeDevice.serialNumber) { authorized = wifiDevice.authorized };
        }

        public Task ADBClear()
        {
            return ExecuteAdb("kill-server");
        }

        /// <summary>
        /// Returns when scrcpy exits.
        /// </summary>
        public Task RunScrcpy(string deviceName)
        {
            var arguments = "-s " + deviceName;
            if (selectedParam.fullScreen) arguments += " --fullscreen";
            if (selectedParam.crop) arguments += string.Format(" --crop {0}:{1}:{2}:{3}", selectedParam.cropWidth, selectedParam.cropHeight, selectedParam.cropOffsetX, selectedParam.cropOffsetY);

            // The returned output is dropped; callers only await the exit.
            return Execute(scrcpyBaseProcess, arguments);
        }

        private Task<string> ExecuteAdb(string arguments)
        {
            return Execute(adbBaseProcess, arguments);
        }

        /// <summary>
        /// redirect is left at its default of true.
        /// </summary>
        private static Task<string> Execute(ProcessStartInfo baseProcess, string arguments)
        {
            return ProcessExecution.ExecuteProcess(new ProcessStartInfo()
            {
                FileName = baseProcess.FileName,
                WorkingDirectory = baseProcess.WorkingDirectory,
                Arguments = arguments,
            });
        }
    }
}
