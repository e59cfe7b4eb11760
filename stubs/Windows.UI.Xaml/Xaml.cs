// Stand-in for UWP's Windows.UI.Xaml, which is not available here: the application, its window
// and the XAML loading that InitializeComponent does, hosted as plain text on standard input and
// output. Activate prints the page's buttons; a line clicks a button by its name or content; end
// of input raises Suspending and ends the app.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class Application
    {
        public static Application Current { get; private set; }

        public event EventHandler<SuspendingEventArgs> Suspending;

        private bool Exited;

        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Creates the app through the callback, launches it, then clicks buttons from standard
        /// input until the app exits or the input ends.
        /// </summary>
        public static void Start(Action<object> callback)
        {
            Window.Current = new Window();
            callback(null);
            Current.OnLaunched(new LaunchActivatedEventArgs());
            string line;
            while (!Current.Exited && (line = Console.ReadLine()) != null)
            {
                Button button = Window.Current.Page?.Buttons.FirstOrDefault(b => b.Name == line || Equals(b.Content, line));
                if (button == null) Console.WriteLine("No button " + line);
                else button.OnClick();
                if (!Current.Exited) Window.Current.Activate();
            }
            if (!Current.Exited) Current.Suspending?.Invoke(Current, new SuspendingEventArgs());
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        public void Exit()
        {
            Exited = true;
        }

        /// <summary>
        /// Reads the class's own XAML; the stand-in builds nothing from an Application's XAML.
        /// </summary>
        protected void InitializeComponent()
        {
            Xaml.Load(this);
        }
    }

    public class Window
    {
        public static Window Current { get; internal set; }

        public object Content { get; set; }

        /// <summary>
        /// The page shown in the window's frame, if any.
        /// </summary>
        internal Page Page => (Content as Frame)?.Content as Page;

        /// <summary>
        /// Prints the buttons of the page shown in the window's frame.
        /// </summary>
        public void Activate()
        {
            if (Page != null)
                foreach (Button b in Page.Buttons) Console.WriteLine("[" + b.Name + "] " + b.Content);
        }
    }

    /// <summary>
    /// The part of the XAML compiler that InitializeComponent stands for: the component's XAML is
    /// embedded in its assembly under the name of its class.
    /// </summary>
    internal static class Xaml
    {
        public static XElement Load(object component)
        {
            Type type = component.GetType();
            using (Stream s = type.Assembly.GetManifestResourceStream(type.FullName + ".xaml"))
                return XElement.Load(s);
        }
    }
}
