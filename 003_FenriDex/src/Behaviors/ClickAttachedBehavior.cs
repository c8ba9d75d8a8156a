/*
 * Attached Command property that runs an ICommand when the element receives any mouse button
 * press. The element's DataContext is passed both to CanExecute and to Execute.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace FenriDex.Behaviors
{
    public class ClickAttachedBehavior
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ClickAttachedBehavior), new PropertyMetadata(null, OnCommandChanged));
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }
        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement uiElement = d as UIElement;
            if (uiElement == null) return;
            ICommand command = GetCommand(uiElement);
            // Removing the handler before adding it keeps at most one subscription when the
            // command is replaced, and setting the command to null leaves the element unhooked.
            uiElement.MouseDown -= uiElement_MouseDown;
            if (command != null)
            {
                uiElement.MouseDown += uiElement_MouseDown;
            }
        }

        static void uiElement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement uiElement = sender as FrameworkElement;
            // Elements that are not FrameworkElements have no DataContext, so they return without
            // running anything.
            if (uiElement == null) return;
            ICommand uiElementCommand = GetCommand(uiElement);
            if (uiElementCommand.CanExecute(uiElement.DataContext))
            {
                uiElementCommand.Execute(uiElement.DataContext);
            }
        }
    }
}
