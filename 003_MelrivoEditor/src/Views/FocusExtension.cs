/*
 * Defines an attached bool property, IsFocused, that moves keyboard focus to its element when set
 * to true, so a view model can request focus through a binding. The default is false, and setting
 * false does nothing. The callback fires only on a change, so to focus the element again the value
 * must go back to false and then to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
        public static class FocusExtension
        {
            public static bool GetIsFocused(DependencyObject obj)
            {
                return (bool)obj.GetValue(IsFocusedProperty);
            }

            public static void SetIsFocused(DependencyObject obj, bool value)
            {
                obj.SetValue(IsFocusedProperty, value);
            }

            public static readonly DependencyProperty IsFocusedProperty =
                DependencyProperty.RegisterAttached(
                "IsFocused", typeof(bool), typeof(FocusExtension),
                    new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

            private static void OnIsFocusedPropertyChanged(
                DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                var uie = (UIElement)d;
                if ((bool)e.NewValue)
                {
                    uie.Focus(); // Don't care about false values.
                }
            }
        }



}
