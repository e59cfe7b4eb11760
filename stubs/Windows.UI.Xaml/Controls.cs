// Stand-in for UWP's Windows.UI.Xaml.Controls and Navigation, which are not available here: a
// frame that shows one page, and pages made of buttons.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class Button
    {
        public string Name { get; set; }
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Page
    {
        internal readonly List<Button> Buttons = new List<Button>();

        /// <summary>
        /// Creates each Button of the page's XAML with its x:Name and Content, and joins its Click
        /// attribute to the page's handler of that name.
        /// </summary>
        protected void InitializeComponent()
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            foreach (XElement e in Xaml.Load(this).Descendants())
            {
                if (e.Name.LocalName != "Button") continue;
                Button b = new Button { Name = (string)e.Attribute(x + "Name"), Content = (string)e.Attribute("Content") };
                string click = (string)e.Attribute("Click");
                if (click != null)
                    b.Click += (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), this,
                        GetType().GetMethod(click, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                Buttons.Add(b);
            }
        }
    }

    public class Frame
    {
        public object Content { get; private set; }

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Shows a new page of the type; when it can't be made, raises NavigationFailed instead.
        /// </summary>
        public bool Navigate(Type sourcePageType, object parameter)
        {
            try
            {
                Content = Activator.CreateInstance(sourcePageType);
                return true;
            }
            catch (Exception)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { SourcePageType = sourcePageType });
                return false;
            }
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public class NavigationFailedEventArgs : EventArgs
    {
        public Type SourcePageType { get; set; }
    }
}
