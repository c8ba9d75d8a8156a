/*
 * Base class for pages in the main window. Every navigation, exit and close call is forwarded to
 * Parent, so Parent must be set before any of them run, or a NullReferenceException follows.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using System;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    internal class PageViewModelBase : BaseLibrary.Common.BindableBase
    {
        public MainWindowViewModel Parent { get; set; }

        public void Navigate(PageViewModelBase next)
        {
            Parent.CurrentPage = next;
        }

        /// <summary>
        /// Collects, waits for pending finalizers, then collects again so objects released by those
        /// finalizers are reclaimed too.
        /// </summary>
        public void FullGC()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        public void NavigateToHome()
        {
            Parent.NavigateToHome();
        }
        public void NavigateToSelectMedia(bool useConfirm = false)
        {
            Parent.NavigateToSelectMedia(useConfirm);
        }
        public void Exit(bool useConfirm = false)
        {
            Parent.Exit(useConfirm);
        }

        /// <summary>
        /// Cancels the window close and instead asks Parent to go to media selection with
        /// confirmation. Subclasses may override this.
        /// </summary>
        public virtual void OnClosing(System.ComponentModel.CancelEventArgs parameter)
        {
            parameter.Cancel = true;
            Parent.NavigateToSelectMedia(true);
        }
    }
}
