/*
 * One template choice in EditLayoutViewModel's list; a null Layout marks the layoutless entry, and
 * Name is the text shown for it.
 */
using BaseLibrary.Common;
using FenriDex;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class LayoutListItemViewModel : BindableBase
    {
        private Layout layout;
        public Layout Layout
        {
            get { return layout; }
            set { this.SetProperty(ref layout, value); }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { this.SetProperty(ref name, value); }
        }
    }
}
