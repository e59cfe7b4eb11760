using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace UITest {
  /// <summary>
  ///   Provides application-specific behavior to supplement the default Application class.
  /// </summary>
  sealed partial class App : Application {
    /// <summary>
    ///   Initializes the singleton application object.  This is the first line of authored code
    ///   executed, and as such is the logical equivalent of main() or WinMain().
    /// </summary>
    public App() {
      this.InitializeComponent();
      this.Suspending += OnSuspending;
    }

    /// <summary>
    ///   Invoked when the application is launched normally by the end user.  Other entry points
    ///   will be used such as when the application is launched to open a specific file.
    /// </summary>
    /// <param name="e">Details about the launch request and process.</param>
    protected override void OnLaunched(LaunchActivatedEventArgs e) {
      // The cast yields null both on first launch and when the window holds something other than a
      // Frame, so either case builds a new Frame.
      Frame rootFrame = Window.Current.Content as Frame;

      // Do not repeat app initialization when the Window already has content,
      // just ensure that the window is active
      if (rootFrame == null) {
        // Create a Frame to act as the navigation context and navigate to the first page
        rootFrame = new Frame();

        // Subscribed before any navigation so a failure on the first page is caught.
        rootFrame.NavigationFailed += OnNavigationFailed;

        // The switch has no cases, so no saved state is restored for any previous execution state.
        switch (e.PreviousExecutionState) {
        }

        // Place the frame in the current Window
        Window.Current.Content = rootFrame;
      }

      // A prelaunched app is set up but not shown; navigation and activation wait for a real
      // launch.
      if (e.PrelaunchActivated == false) {
        // Navigating only when the frame is empty keeps a relaunch on the page already shown.
        if (rootFrame.Content == null) {
          rootFrame.Navigate(typeof(MainPage), e.Arguments);
        }

        // Ensure the current window is active
        Window.Current.Activate();
      }
    }

    /// <summary>
    ///   Invoked when Navigation to a certain page fails
    /// </summary>
    /// <param name="sender">The Frame which failed navigation</param>
    /// <param name="e">Details about the navigation failure</param>
    private void OnNavigationFailed(object sender, NavigationFailedEventArgs e) {
      // Turns a failed page load into an unhandled exception instead of leaving a blank frame.
      throw new Exception($"Failed to load Page {e.SourcePageType.FullName}");
    }

    /// <summary>
    ///   Invoked when application execution is being suspended. Application state is saved
    ///   without knowing whether the application will be terminated or resumed with the contents
    ///   of memory still intact.
    /// </summary>
    /// <param name="sender">The source of the suspend request.</param>
    /// <param name="e">Details about the suspend request.</param>
    private void OnSuspending(object sender, SuspendingEventArgs e) {
      // Nothing is saved before Complete, so the deferral ends right away and suspension is not
      // held back.
      var deferral = e.SuspendingOperation.GetDeferral();
      deferral.Complete();
    }
  }
}
