/*
 * Holds application-wide constants: logging switches, website and update endpoints, the port used
 * for Wi-Fi adb connections, and the built-in cast presets.
 */
using System.Collections.Generic;

namespace AndroidScreenCast
{
    public static class AppSetting
    {
        public static bool LOG_PROCESSINFO { get; } = true;
        public static bool LOG_PROCESSINFO_SINGLEOUTPUTDATA { get; } = false;

        public const string MAIN_WEBSITE = "https://www.vendor.example/?utm_source=Software&utm_medium=VR%20STREAMER&utm_content=Textlink&utm_campaign=VR%20STREAMER";
        public const string HELP_WEBSITE = "https://www.vendor.example/streamer-help?utm_source=Software&utm_medium=VR%20STREAMER&utm_content=Textlink&utm_campaign=VR%20STREAMER";

        public const string UPDATE_WEBAPI = "https://download.vendor.example/vrstreamer";

        public static string CONNECT_PORT = "5555";

        /// <summary>
        /// "Mirror" keeps every CastParameter default. Each other preset turns on full screen and
        /// crops a rectangle of cropWidth×cropHeight whose corner is at (cropOffsetX, cropOffsetY),
        /// e.g. 1152×648 at (32, 396). The list reference is readonly, but the list and the preset
        /// objects in it can still be changed, and any change affects every reader.
        /// </summary>
        public static readonly List<CastParameter> DEFAULT_PARAM_LIST = new List<CastParameter>() {
            new CastParameter() { paramName= "Mirror"},
            new CastParameter() { paramName="Oculus Go", fullScreen = true, crop = true, cropWidth = 1152, cropHeight = 648, cropOffsetX = 32, cropOffsetY = 396 },
            new CastParameter() { paramName="Oculus Quest", fullScreen = true, crop = true, cropWidth = 1350, cropHeight = 757, cropOffsetX = 90, cropOffsetY = 350 },
            new CastParameter() { paramName="Pico G2 4k", fullScreen = true, crop = true, cropWidth = 1008, cropHeight = 1792, cropOffsetX = 580, cropOffsetY = 80 },
            new CastParameter() { paramName="Pico G2", fullScreen = true, crop = true, cropWidth = 1350, cropHeight = 757, cropOffsetX = 70, cropOffsetY = 450 },
            new CastParameter() { paramName="Pico G2 Pro", fullScreen = true, crop = true, cropWidth = 1350, cropHeight = 757, cropOffsetX = 70, cropOffsetY = 450 },
            new CastParameter() { paramName="Vive Focus", fullScreen = true, crop = true, cropWidth = 1350, cropHeight = 757, cropOffsetX = 90, cropOffsetY = 400 },
        };
    }
}
