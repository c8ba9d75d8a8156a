namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// Order of the photos on the photo selection page. Photos stay grouped by folder in every
    /// order.
    /// </summary>
    public enum ImageSortMethodType
    {
        PhotoDateAsc,
        PhotoDateDesc,
        FileNameAsc,
        FileNameDesc,
    }
}
