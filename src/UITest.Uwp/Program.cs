namespace UITest
{
    /// <summary>
    /// The start that UWP generates for App.xaml.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Windows.UI.Xaml.Application.Start(p => new App());
        }
    }
}
