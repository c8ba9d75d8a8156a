/*
 * Attached properties that turn elements into drag sources and drop targets. A source starts a
 * copy drag on mouse down, carrying its bitmap parameter if set and otherwise its string
 * parameter. A target enables AllowDrop and hands the dropped IDataObject to its DropCommand. The
 * parameter and command properties have no change callbacks; they are read when the mouse goes
 * down or the drop happens.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace FenriDex.Behaviors
{
    public static class DragDropAttachedBehavior
    {
        /// <summary>
        /// Text dragged when no bitmap parameter is set; its default is the empty string.
        /// </summary>
        public static readonly DependencyProperty DragParameterProperty =
            DependencyProperty.RegisterAttached("DragParameter", typeof(string), typeof(DragDropAttachedBehavior), new PropertyMetadata(string.Empty));

        public static string GetDragParameter(DependencyObject obj)
        {
            return (string)obj.GetValue(DragParameterProperty);
        }
        public static void SetDragParameter(DependencyObject obj, string value)
        {
            obj.SetValue(DragParameterProperty, value);
        }

        /// <summary>
        /// When set, this takes priority over DragParameter as the drag payload.
        /// </summary>
        public static readonly DependencyProperty DragBitmapParameterProperty =
            DependencyProperty.RegisterAttached("DragBitmapParameter", typeof(BitmapSource), typeof(DragDropAttachedBehavior), new PropertyMetadata(null));

        public static BitmapSource GetDragBitmapParameter(DependencyObject obj)
        {
            return (BitmapSource)obj.GetValue(DragBitmapParameterProperty);
        }
        public static void SetDragBitmapParameter(DependencyObject obj, BitmapSource value)
        {
            obj.SetValue(DragBitmapParameterProperty, value);
        }

        /// <summary>
        /// Run on drop with the IDataObject as its parameter; with none set, the drop is still
        /// marked handled.
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty =
            DependencyProperty.RegisterAttached("DropCommand", typeof(ICommand), typeof(DragDropAttachedBehavior), new PropertyMetadata(null));

        public static ICommand GetDropCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(DropCommandProperty);
        }
        public static void SetDropCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(DropCommandProperty, value);
        }

        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDropAttachedBehavior), new PropertyMetadata(false,OnIsDragSourceChanged));

        public static bool GetIsDragSource(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragSourceProperty);
        }
        public static void SetIsDragSource(DependencyObject obj,bool value)
        {
            obj.SetValue(IsDragSourceProperty, value);
        }

        private static void OnIsDragSourceChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            UIElement uiElement = d as UIElement;
            if (uiElement == null) return;
            // The callback runs only when the value actually changes, so setting true twice does
            // not attach the handler twice.
            if (GetIsDragSource(uiElement))
                uiElement.MouseDown += uiElement_MouseDown;
            else
                uiElement.MouseDown -= uiElement_MouseDown;
        }

        /// <summary>
        /// The drag starts as soon as any mouse button is pressed, and DoDragDrop blocks until the
        /// drag ends, so no other mouse-down handling takes place before then.
        /// </summary>
        static void uiElement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dpObj = sender as DependencyObject;
            if (dpObj == null) return;
            BitmapSource bitmap = GetDragBitmapParameter(dpObj);
            if (bitmap != null)
            {
                // Storing under typeof(BitmapSource) means drop targets must request that exact
                // format to get the bitmap back.
                DataObject data = new DataObject(typeof(BitmapSource),bitmap);
                DragDrop.DoDragDrop(dpObj, data, DragDropEffects.Copy);
            }
            else
                DragDrop.DoDragDrop(dpObj, GetDragParameter(dpObj), DragDropEffects.Copy);
        }

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDropAttachedBehavior), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static bool GetIsDropTarget(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDropTargetProperty);
        }
        public static void SetIsDropTarget(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropTargetProperty, value);
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement uiElement = d as UIElement;
            if (uiElement == null) return;
            // Drop and DragOver are attached together with AllowDrop, and the false branch removes
            // the same handlers.
            if ((bool)e.NewValue == true)
            {
                uiElement.AllowDrop = true;
                uiElement.Drop += uiElement_Drop;
                uiElement.DragOver += uiElement_DragOver;
            }
            else
            {
                uiElement.AllowDrop = false;
                uiElement.Drop -= uiElement_Drop;
                uiElement.DragOver -= uiElement_DragOver;
            }
        }

        static void uiElement_Drop(object sender, DragEventArgs e)
        {
            UIElement uiElement = sender as UIElement;
            if (uiElement == null) return;
            ICommand command = GetDropCommand(uiElement);
            // The command receives the raw IDataObject and has to check the formats it contains
            // itself.
            if (command != null)
                command.Execute(e.Data);
            // Marking it handled stops the Drop event from bubbling to ancestors that are drop
            // targets as well.
            e.Handled = true;
        }

        static void uiElement_DragOver(object sender, DragEventArgs e)
        {
        }
    }
}
