namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// Each name is also the name of its dictionary file under Assets/Skins.
    /// </summary>
    public enum Skins
    {
        Light,
        Dark,
    }
}
