/*
 * A Photo built from a path, with two bindable flags for editing and registered state, both false
 * at construction and raising change notification when set.
 */
using PRIVARA.LayoutManager.Model;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class RegistablePhoto : Photo
    {
        public RegistablePhoto(string in_path) : base(in_path) { }
        
        private bool isEditing = false;
        public bool IsEditing
        {
            get { return isEditing; }
            set { this.SetProperty(ref isEditing, value); }
        }

        private bool isRegisted = false;
        public bool IsRegisted
        {
            get { return isRegisted; }
            set { this.SetProperty(ref isRegisted, value); }
        }
    }
}
