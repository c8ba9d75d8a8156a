using System;
using System.Linq;
using System.Windows;
using PRIVARA.LayoutManager.Model.Storage;

namespace PRIVARA.LayoutManager.Model
{
    internal static class AppUtility
    {
        /// <summary>
        /// This build carries no licence, so it always runs as a trial.
        /// </summary>
        public static bool IsTrial()
        {
            return true;
        }

        /// <summary>
        /// Puts the saved skin's dictionary in place of the skin dictionary the application holds,
        /// or adds it when it holds none.
        /// </summary>
        public static void ChangeSkin(Application app)
        {
            var skin = new XmlStorageAdapter().GetSystemSettings().Skin;
            var dictionary = new ResourceDictionary
            {
                Source = new Uri(string.Format("/PrireMex;component/Assets/Skins/{0}.xaml", skin), UriKind.Relative)
            };

            var dictionaries = app.Resources.MergedDictionaries;
            var old = dictionaries.FirstOrDefault(o => o.Source != null && o.Source.OriginalString.Contains("Assets/Skins/"));
            if (old != null)
            {
                dictionaries[dictionaries.IndexOf(old)] = dictionary;
            }
            else
            {
                dictionaries.Add(dictionary);
            }
        }
    }
}
