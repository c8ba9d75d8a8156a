// Stand-in for the maker's image-correction library (PRIVARAImageCorrection), which can't be had:
// the change notification shared by the stand-in's parameter classes and ImageSourceController.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PRIVARA.OrderController.Imaging
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A shallow copy that does not take over the listeners of this object.
        /// </summary>
        protected object CloneWithoutListeners()
        {
            var copy = (NotificationObject)this.MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }
    }
}
