/*
 * Pins how ADBResultProcessor parses adb text: device lists, the version banner and wlan0 address
 * blocks. All input is CRLF-separated, as the Windows executer returns it.
 */
using AndroidScreenCast;
using Xunit;

namespace AndroidScreenCast.Tests
{
    public class ADBResultProcessorTests
    {
        // As WinProcessExecuter returns adb's output on Windows: lines joined by CRLF.
        private const string WlanBlock = "30: wlan0: <BROADCAST,MULTICAST,UP,LOWER_UP> mtu 1500 qdisc mq state UP\r\n"
            + "    link/ether 2c:26:17:0a:1b:2c brd ff:ff:ff:ff:ff:ff\r\n"
            + "    inet 192.168.1.23/24 brd 192.168.1.255 scope global wlan0\r\n";

        [Fact]
        public void Devices_L_ReadsNamesTransportIdsAndAuthorization_AndDropsOfflineEntries()
        {
            // The header and the trailing blank line must yield no entries, and the offline entry
            // is dropped, so four device lines give three devices.
            var devices = ADBResultProcessor.Devices_L("List of devices attached\r\n"
                + "1WMHH8A0F12345         device usb:1-1 product:vr model:VR device:vr transport_id:3\r\n"
                + "2G0YC5ZF9X0123         unauthorized usb:1-2 transport_id:4\r\n"
                + "192.168.1.23:5555      device product:vr model:VR device:vr transport_id:5\r\n"
                + "192.168.1.40:5555      offline transport_id:6\r\n"
                + "\r\n");

            Assert.Equal(3, devices.Count);
            // isUsb is expected to be true for the serial-named entries and false for the ip:port
            // entry.
            Assert.Equal(("1WMHH8A0F12345", 3, true, true), (devices[0].deviceName, devices[0].transportId, devices[0].authorized, devices[0].isUsb));
            Assert.Equal(("2G0YC5ZF9X0123", 4, false, true), (devices[1].deviceName, devices[1].transportId, devices[1].authorized, devices[1].isUsb));
            Assert.Equal(("192.168.1.23:5555", 5, true, false), (devices[2].deviceName, devices[2].transportId, devices[2].authorized, devices[2].isUsb));
        }

        [Fact]
        public void Version_ReadsAdbFromTheFirstLineAndScrcpyAfterTheFirstAsOnTheThird()
        {
            // The adb version is the last word of the first line. The scrcpy version is everything
            // after the first "as" on the third line, so a later " as " is kept.
            var (adb, scrcpy) = ADBResultProcessor.Version("Android Debug Bridge version 1.0.41\r\nVersion 30.0.5\r\nscrcpy as 1.16 as built\r\n");

            Assert.Equal("1.0.41", adb);
            Assert.Equal("1.16 as built", scrcpy);
        }

        [Fact]
        public void IpAndMacReaders_TakeTheFirstAddress_OrEmptyWhereThereIsNone()
        {
            Assert.Equal("192.168.1.23", ADBResultProcessor.Shell_ip_addr_inet_ip(WlanBlock));
            Assert.Equal("2c:26:17:0a:1b:2c", ADBResultProcessor.Shell_ip_addr_link_mac(WlanBlock));

            // Unauthorized output yields empty strings instead of exceptions, which RefreshDevices
            // depends on.
            Assert.Equal(string.Empty, ADBResultProcessor.Shell_ip_addr_inet_ip("error: device unauthorized.\r\n"));
            Assert.Equal(string.Empty, ADBResultProcessor.Shell_ip_addr_link_mac("error: device unauthorized.\r\n"));
        }
    }
}
