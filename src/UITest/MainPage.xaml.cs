/*
 * Each of the three click handlers shows its own modal dialog with OK and Quit commands, awaits
 * the user's choice, and exits the app unless OK was picked. They share no state, so each can be
 * changed alone.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace UITest {
  public sealed partial class MainPage : Page {
    public MainPage() {
      this.InitializeComponent();
    }

    private async void button_one_Click(object sender, RoutedEventArgs e) {
      var dlg = new MessageDialog("Button One Message");

      // Ids are boxed ints, so the later (int) cast works; giving a command an Id of another type
      // would make that cast throw.
      dlg.Commands.Add(new UICommand("OK") { Id = 0 });
      dlg.Commands.Add(new UICommand("Quit") { Id = 1 });

      dlg.DefaultCommandIndex = 0;
      // Enter picks OK (index 0); Escape maps to Quit (index 1), so dismissing the dialog also
      // exits.
      dlg.CancelCommandIndex = 1;

      var cmd = await dlg.ShowAsync();

      // Only OK has Id 0, so Quit's Id 1 leads to Exit.
      if ((int)cmd.Id != 0) {
        Application.Current.Exit();
      }
    }

    private async void button_two_Click(object sender, RoutedEventArgs e) {
      var dlg = new MessageDialog("Button Two Message");

      dlg.Commands.Add(new UICommand("OK") { Id = 0 });
      dlg.Commands.Add(new UICommand("Quit") { Id = 1 });

      dlg.DefaultCommandIndex = 0;
      dlg.CancelCommandIndex = 1;

      var cmd = await dlg.ShowAsync();

      if ((int)cmd.Id != 0) {
        Application.Current.Exit();
      }
    }

    private async void button_three_Click(object sender, RoutedEventArgs e) {
      var dlg = new MessageDialog("Button Three Message");

      dlg.Commands.Add(new UICommand("OK") { Id = 0 });
      dlg.Commands.Add(new UICommand("Quit") { Id = 1 });

      dlg.DefaultCommandIndex = 0;
      dlg.CancelCommandIndex = 1;

      var cmd = await dlg.ShowAsync();

      if ((int)cmd.Id != 0) {
        Application.Current.Exit();
      }
    }
  }
}
