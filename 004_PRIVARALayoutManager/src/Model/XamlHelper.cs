using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Xml.Linq;

namespace PRIVARA.LayoutManager.Model
{
    internal static class XamlHelper
    {
        /// <summary>
        /// Writes the element as XAML, replacing any file at path.
        /// </summary>
        public static void Save(string path, FrameworkElement element)
        {
            File.WriteAllText(path, XamlWriter.Save(element));
        }

        /// <summary>
        /// The folder, relative to the .maml, that holds the images it names by a relative path,
        /// such as "gold_files" for Source="gold_files/gold.png". Null when it names none in a
        /// folder.
        /// </summary>
        public static string GetReferencePath(string mamlPath)
        {
            var document = XDocument.Load(mamlPath);
            foreach (var attribute in document.Descendants().Attributes())
            {
                var name = attribute.Name.LocalName;
                if (name != "Source" && name != "ImageSource" && name != "UriSource")
                {
                    continue;
                }

                // Markup extensions and absolute paths refer to nothing beside the file.
                var value = attribute.Value;
                Uri uri;
                if (value.StartsWith("{") || Uri.TryCreate(value, UriKind.Absolute, out uri))
                {
                    continue;
                }

                var folder = Path.GetDirectoryName(value);
                if (!string.IsNullOrEmpty(folder))
                {
                    return folder;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the file loads as a layout, as FenriDex.Layout loads it, with at least one
        /// frame image.
        /// </summary>
        public static bool ValidateXaml(string path)
        {
            var layout = new FenriDex.Layout { PageWidth = 152, PageHeight = 102 };
            return layout.LoadLayout(path) && layout.GetFrameCount() > 0;
        }
    }
}
