namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// Value type, so assigning it copies both numbers. A default instance reads as 0.0.
    /// </summary>
    public struct VersionInfo
    {
        /// <summary>
        /// メジャーバージョン
        /// </summary>
        public int MajorVersion { get; set; }

        /// <summary>
        /// マイナーバージョン
        /// </summary>
        public int MinorVersion { get; set; }
    }
}
