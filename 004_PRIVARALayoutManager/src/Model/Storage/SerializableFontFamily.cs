using System.Windows.Media;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// A FontFamily kept by its Source name, so that XmlSerializer can store it.
    /// </summary>
    public class SerializableFontFamily
    {
        public string Source { get; set; }

        public FontFamily FontValue
        {
            get { return new FontFamily(Source); }
        }

        public SerializableFontFamily()
        {
        }

        public SerializableFontFamily(string source)
        {
            this.Source = source;
        }
    }
}
