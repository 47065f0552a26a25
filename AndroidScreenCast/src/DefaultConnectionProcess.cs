/*
 * Drives a headset from its current state to a running screen cast over Wi-Fi, calling
 * MainViewModel for adb work and reporting each stage through the status callback. A known Wi-Fi
 * device is only re-checked. Otherwise the user is guided through USB: wait for a device with an
 * IP, switch it to TCP/IP, wait for the cable to be unplugged, connect to ip:port, and wait for
 * authorization. Finally scrcpy is started for the active device.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidScreenCast
{
    public class DefaultConnectionProcess : IConnectionProcess
    {
        MainViewModel viewModel;
        event Action<string> statusEvent;
        public DefaultConnectionProcess(MainViewModel _mainViewModel, Action<string> _statusCallback)
        {
            viewModel = _mainViewModel;
            statusEvent += _statusCallback;
        }

        public async Task StartProcess(CancellationToken token)
        {
            #region already connected
            // A wireless device is re-verified. If it has vanished, it is cleared so that the USB
            // path below runs.
            if (viewModel.activeDevice != null && !viewModel.activeDevice.isUsb)
            {
                await viewModel.RefreshDevices();
                if (!(viewModel.deviceList.Count > 0))
                    viewModel.activeDevice = null;
                else if (!viewModel.IsDeviceConnected(viewModel.activeDevice.deviceName))
                    viewModel.activeDevice = null;

                if (viewModel.activeDevice == null)
                {
                    statusEvent?.Invoke(LocalizeText.UserMsg_ReConnect_Fail);
                }
            }
            #endregion

            // This is the only explicit cancellation check. Later, cancellation surfaces as
            // TaskCanceledException thrown from Task.Delay.
            if (token.IsCancellationRequested) return;

            #region get ip address
            if (viewModel.activeDevice == null || viewModel.activeDevice.isUsb)
            {
                await viewModel.ADBClear();

                statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Cable_First);

                // Polls once a second until InitActiveDevice selects a device whose IP address is
                // known. Only cancellation ends the wait early.
                while (viewModel.activeDevice == null || string.IsNullOrEmpty(viewModel.activeDevice.ipAddress))
                {
                    await viewModel.RefreshDevices();
                    await Task.Delay(1000, token);
                    viewModel.InitActiveDevice();
                }

                statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Cable_GetData);

                await viewModel.SetupTcpipPort();
                await Task.Delay(3000, token);

                await viewModel.RefreshDevices();

                statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Cable_Unplug);
                // The outer loop repeats the inner wait, so the USB serial must be seen as gone on
                // at least two separate refreshes before the flow moves on.
                for (int i = 0; i < 2; i++)
                {
                    do
                    {
                        await Task.Delay(1000, token);
                        await viewModel.RefreshDevices();
                        await Task.Delay(1000, token);
                    }
                    while (viewModel.IsDeviceConnected(viewModel.activeDevice.serialNumber));
                }

                statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Wlan_First);

                var expectedDeviceName = viewModel.activeDevice.ipAddress + ":" + AppSetting.CONNECT_PORT;

                // Reissues the Wi-Fi connect roughly every two seconds until a device with exactly
                // the name ip:port appears.
                do
                {
                    await viewModel.ADBConnectWifi(viewModel.activeDevice.ipAddress, AppSetting.CONNECT_PORT);
                    await Task.Delay(1000, token);
                    await viewModel.RefreshDevices();
                    await Task.Delay(1000, token);
                }
                while (!viewModel.IsDeviceConnected(expectedDeviceName));

                await Task.Delay(2000, token);
                // A connected device can still be unauthorized. The permission prompt is reissued
                // on every poll until it is authorized.
                while (!viewModel.IsDeviceAuthorised(expectedDeviceName))
                {
                    statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Wlan_Permission);
                    await viewModel.RefreshDevices();
                    await Task.Delay(1000, token);
                }

                viewModel.UpdateActiveDeviceToWifi();
            }
            #endregion

            statusEvent?.Invoke(LocalizeText.UserMsg_Connect_Success);
            await Task.Delay(2000, token);

            // The status text is cleared only after RunScrcpy completes.
            await viewModel.RunScrcpy(viewModel.activeDevice.deviceName);
            statusEvent?.Invoke(string.Empty);
        }
    }
}
