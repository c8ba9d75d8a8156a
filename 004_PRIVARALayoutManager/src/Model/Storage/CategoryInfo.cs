/*
 * Holds one category entry with a name, a numeric id and an embedded flag, as a bindable object
 * whose setters all go through the base class's SetProperty. Frames refer to a category by listing
 * its CategoryId in their own Categories collection. The copy constructor copies all three values
 * into a separate object, which is what the storage adapter's GetCategoryList returns instead of
 * the entries it reads.
 */
using System.Xml.Serialization;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class CategoryInfo : BindableBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        private string name;

        /// <summary>
        /// カテゴリID
        /// </summary>
        public int CategoryId
        {
            get { return categoryId; }
            set { SetProperty(ref categoryId, value); }
        }
        private int categoryId;

        /// <summary>
        /// 組込みファイルか
        /// </summary>
        public bool IsEmbeded
        {
            get { return isEmbeded; }
            set { SetProperty(ref isEmbeded, value); }
        }
        private bool isEmbeded;

        /// <summary>
        /// カテゴリ情報を初期化します
        /// </summary>
        public CategoryInfo()
        { }

        /// <summary>
        /// カテゴリ情報を初期化します
        /// </summary>
        /// <param name="source"></param>
        public CategoryInfo(CategoryInfo source)
        {
            Name = source.Name;
            CategoryId = source.CategoryId;
            IsEmbeded = source.IsEmbeded;
        }
    }
}
