/*
 * Holds one print preset as plain auto-properties: size, paper type, quality, border, price and
 * several flags. Unlike the other storage entries it raises no change notifications. The copy
 * constructor copies every property one by one, so a property added to this class must also be
 * added there or copies will lose it.
 */
using System.Windows;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class PresetInfo
    {
        public int PresetId { get; set; }

        public string Name { get; set; }

        public bool Priority { get; set; }

        public double Width { get; set; }

        public double Length { get; set; }

        public string PaperType { get; set; }

        public string PrintQuality { get; set; }

        /// <summary>
        /// Thickness is a struct, so a copied preset gets its own border value.
        /// </summary>
        public Thickness Border { get; set; }

        public bool IsPrint { get; set; }

        public bool IsJudge { get; set; }

        public bool IsIndex { get; set; }

        public bool IsBurn { get; set; }

        public decimal Price { get; set; }

        public string BackPrint { get; set; }

        public bool Favorite { get; set; }

        public PresetInfo()
        { }

        public PresetInfo(PresetInfo source)
        {
            PresetId = source.PresetId;
            Name = source.Name;
            Priority = source.Priority;
            Width = source.Width;
            Length = source.Length;
            PaperType = source.PaperType;
            PrintQuality = source.PrintQuality;
            Border = source.Border;
            IsPrint = source.IsPrint;
            IsJudge = source.IsJudge;
            IsIndex = source.IsIndex;
            IsBurn = source.IsBurn;
            Price = source.Price;
            BackPrint = source.BackPrint;
            Favorite = source.Favorite;
        }
    }
}
