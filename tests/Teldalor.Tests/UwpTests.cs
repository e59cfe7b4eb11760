/*
 * Runs the UITest assembly's entry point as a console app fed scripted input lines and checks
 * which button messages it prints.
 */
using UITest;
using Xunit;

namespace Teldalor.Tests
{
    public class UwpTests
    {
        private static string Run(string input)
        {
            return (TextHost.Run(() => typeof(MainPage).Assembly.EntryPoint.Invoke(null, null), input));
        }

        [Fact]
        public void EachButtonShowsItsMessageAndOkKeepsTheAppRunning()
        {
            Assert.Matches("(?s)Button One Message.*Button Two Message.*Button Three Message",
                Run("button_one\nOK\nButton Two\nOK\nbutton_three\nOK\n"));
        }

        [Fact]
        public void QuitOrCancelEndsTheApp()
        {
            Assert.DoesNotContain("Button One Message", Run("button_two\nQuit\nbutton_one\nOK\n"));
            // Quit, or an empty line standing for cancel, ends the app before button_one is read.
            Assert.DoesNotContain("Button One Message", Run("button_two\n\nbutton_one\nOK\n"));
        }
    }
}
