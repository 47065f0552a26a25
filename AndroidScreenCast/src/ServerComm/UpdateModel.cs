namespace AndroidScreenCast.ServerComm
{
    public class UpdateModel
    {
        /// <summary>
        /// The server's version in the VersionToInt encoding.
        /// </summary>
        public int versionCode { get; set; }
    }
}
