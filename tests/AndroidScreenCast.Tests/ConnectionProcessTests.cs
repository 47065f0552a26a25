/*
 * Runs DefaultConnectionProcess end to end against a HeadsetStandIn that answers adb and records
 * scrcpy runs, while ActAsUser reacts to each user message. xunit builds a fresh class instance
 * for each test, so the headset, view model and messages start clean. The static executer is reset
 * in each constructor. The tests check the order of messages, the scrcpy arguments and the active
 * device left behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidScreenCast;
using AndroidScreenCast.Stubs;
using Xunit;

namespace AndroidScreenCast.Tests
{
    /// <summary>
    /// The connection job as the main window joins it, on the headset stand-in. ProcessExecution is
    /// static, so these tests stay in one class, which xunit runs one test at a time.
    /// </summary>
    public class ConnectionProcessTests
    {
        /// <summary>
        /// The headset answers "connect" only for its ip plus the port sent to tcpip, so this value
        /// assumes port 5555.
        /// </summary>
        private const string WifiSerial = "192.168.1.23:5555";
        private readonly HeadsetStandIn headset = new HeadsetStandIn("1WMHH8A0F12345", "192.168.1.23", "2c:26:17:0a:1b:2c");
        private readonly MainViewModel viewModel = new MainViewModel();
        private readonly List<string> messages = new List<string>();
        private readonly CancellationTokenSource cancelOnCableMessage = new CancellationTokenSource();
        private readonly DefaultConnectionProcess autoProcess;
        private bool leaveOnCableMessage;

        public ConnectionProcessTests()
        {
            ProcessExecution.SetExecuter(headset);
            // The headset treats a call as a scrcpy run only when FileName ends in scrcpy.exe;
            // every other call counts as adb.
            viewModel.SetAdbBaseProcess(new ProcessStartInfo() { FileName = @"scrcpy\adb.exe", WorkingDirectory = @"scrcpy\" });
            viewModel.SetScrcpyBaseProcess(new ProcessStartInfo() { FileName = @"scrcpy\scrcpy.exe", WorkingDirectory = @"scrcpy\" });
            // ActAsUser is the message callback, so each simulated user action happens right
            // inside the job, before its next adb call.
            autoProcess = new DefaultConnectionProcess(viewModel, ActAsUser);
        }

        // The user accepts the PC on the cable message, unplugs on the unplug message and accepts
        // over Wi-Fi on the permission message.
        private void ActAsUser(string message)
        {
            messages.Add(message);
            // When leaveOnCableMessage is set, the test cancels instead of accepting, so the job
            // stops at the cable step.
            if (message == LocalizeText.UserMsg_Connect_Cable_First && leaveOnCableMessage) cancelOnCableMessage.Cancel();
            else if (message == LocalizeText.UserMsg_Connect_Cable_First) headset.acceptedOverUsb = true;
            if (message == LocalizeText.UserMsg_Connect_Cable_Unplug) headset.cablePlugged = false;
            if (message == LocalizeText.UserMsg_Connect_Wlan_Permission) headset.acceptedOverWifi = true;
        }

        [Fact]
        public async Task Start_PairsOverUsb_ThenCastsOverWifiWithTheChosenPreset()
        {
            viewModel.selectedParam = viewModel.paramList.Single(p => p.paramName == "Oculus Go");

            await autoProcess.StartProcess(CancellationToken.None);

            // The default-free "Oculus Go" preset must have both fullscreen and crop set to
            // produce this argument string.
            Assert.Equal(new[] { "-s " + WifiSerial + " --fullscreen --crop 1152:648:32:396" }, headset.scrcpyRuns);
            // The final empty string is the message that follows success.
            Assert.Equal(new[] {
                LocalizeText.UserMsg_Connect_Cable_First, LocalizeText.UserMsg_Connect_Cable_GetData,
                LocalizeText.UserMsg_Connect_Cable_Unplug, LocalizeText.UserMsg_Connect_Wlan_First,
                LocalizeText.UserMsg_Connect_Wlan_Permission, LocalizeText.UserMsg_Connect_Success, string.Empty }, messages);
            // After the switch to Wi-Fi, deviceName is the Wi-Fi serial, while serialNumber and
            // macAddress keep the values read over USB.
            Assert.Equal((WifiSerial, headset.usbSerial, headset.macAddress), (viewModel.activeDevice.deviceName, viewModel.activeDevice.serialNumber, viewModel.activeDevice.macAddress));
        }

        [Fact]
        public async Task StartAgain_CastsWithoutPairingWhileOnWifi_AndPairsAgainOnceTheHeadsetHasLeft()
        {
            await autoProcess.StartProcess(CancellationToken.None);
            // Counting the calls first lets the second run's adb calls be checked on their own.
            var callsBefore = headset.adbCalls.Count;

            await autoProcess.StartProcess(CancellationToken.None);

            Assert.DoesNotContain(headset.adbCalls.Skip(callsBefore), call => call.Contains(" tcpip "));
            // The default preset adds no flags, so each run is only -s and the Wi-Fi serial.
            Assert.Equal(new[] { "-s " + WifiSerial, "-s " + WifiSerial }, headset.scrcpyRuns);

            // Takes the headset off Wi-Fi; the cable is still unplugged from the first run.
            headset.wifiConnected = false;
            leaveOnCableMessage = true;
            messages.Clear();

            // ThrowsAnyAsync also accepts TaskCanceledException, which derives from
            // OperationCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => autoProcess.StartProcess(cancelOnCableMessage.Token));

            Assert.Equal(new[] { LocalizeText.UserMsg_ReConnect_Fail, LocalizeText.UserMsg_Connect_Cable_First }, messages);
            // No new scrcpy run happens after the failed reconnect.
            Assert.Equal(2, headset.scrcpyRuns.Count);
        }
    }
}
