/*
 * Fixed English status messages for the connect flow, passed to the status callback. "\r\n" inside
 * a message breaks it across lines.
 */
namespace AndroidScreenCast
{
    public class LocalizeText
    {
        public const string UserMsg_BeforeStart = "Click 'Start' to start. Please make sure \r\nthe device has 'developer mode' enabled and is connected to the same Wi-Fi!";
        /// <summary>
        /// Shown when a device that was connected over Wi-Fi is no longer found on refresh.
        /// </summary>
        public const string UserMsg_ReConnect_Fail = "Device disconnected. Please wait a moment.";
        public const string UserMsg_ReConnect_Success = "Device connected successfully. No cable needed anymore. \r\nTo connect another headset, please click “DISCONNECT” first.";
        /// <summary>
        /// DefaultConnectionProcess emits this message and the ones after it roughly in declaration
        /// order as the USB-to-Wi-Fi setup moves forward.
        /// </summary>
        public const string UserMsg_Connect_Cable_First = "Please connect your VR Headset via a USB cable and authorize this PC on your device.\r\n (click the checkbox inside your headset and press Allow).";
        public const string UserMsg_Connect_Cable_GetData = "Connecting...";
        public const string UserMsg_Connect_Cable_Unplug = "Please unplug the cable.";
        public const string UserMsg_Connect_Wlan_First = "Wait a second...";
        /// <summary>
        /// Repeated on every poll while the Wi-Fi device stays unauthorized.
        /// </summary>
        public const string UserMsg_Connect_Wlan_Permission = "Please check the message inside your headset for PC authorization. \r\nTroubleshoot by reconnecting the USB cable.";
        /// <summary>
        /// Shown just before scrcpy starts.
        /// </summary>
        public const string UserMsg_Connect_Success = "Enjoy!";
    }
}
