namespace AndroidScreenCast
{
    /// <summary>
    /// One scrcpy preset. The defaults set no crop and no full screen, which is what "Mirror" keeps.
    /// </summary>
    public class CastParameter
    {
        public string paramName { get; set; }
        public bool fullScreen { get; set; }
        public bool crop { get; set; }
        public int cropWidth { get; set; }
        public int cropHeight { get; set; }
        public int cropOffsetX { get; set; }
        public int cropOffsetY { get; set; }
    }
}
