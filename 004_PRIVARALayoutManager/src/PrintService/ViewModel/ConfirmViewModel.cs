/*
 * Confirmation screen whose only action, OrderCommand, moves to a new ClosingViewModel that shares
 * the same ServiceModel.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class ConfirmViewModel : PrintServiceViewModelBase
    {
        public ConfirmViewModel(ServiceModel model) : base(model)
        {
        }

        #region OrderCommand
        public RelayCommand OrderCommand
        {
            get { return this.orderCommand = this.orderCommand ?? new RelayCommand(Order); }
        }
        private RelayCommand orderCommand;

        /// <summary>
        /// Each order makes a new ClosingViewModel, so its progress starts again at 0.
        /// </summary>
        private void Order()
        {
            this.Navigate(new ClosingViewModel(model));
        }
        #endregion
    }
}
