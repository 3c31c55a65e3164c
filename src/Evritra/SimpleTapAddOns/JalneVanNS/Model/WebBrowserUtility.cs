/*
 * Defines an attached string property whose change handler turns the string into a Uri and sets it
 * as a WebBrowser's Source, so a navigation target can be supplied by binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Model
{
    public static class WebBrowserUtility
    {
        public static readonly DependencyProperty BindableSourceProperty = DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserUtility), new UIPropertyMetadata(null, BindableSourcePropertyChanged));
        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }
        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }
        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = o as WebBrowser;
            // Targets that are not a WebBrowser are ignored.
            if (browser != null)
            {
                string uri = e.NewValue as string;
                // Null clears Source, and a string that is not an absolute URI makes the Uri
                // constructor throw.
                browser.Source = uri != null ? new Uri(uri) : null;
            }
        }
    }
}
