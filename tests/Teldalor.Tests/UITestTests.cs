/*
 * Tests two WinForms pieces: the UIManager's layout of control groups into bands, and Form1 under
 * a real message loop, closed through X11 the way a window manager's close button would close it.
 * The X11 calls open the default display, so they need a running X server.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UITest;
using Xunit;

namespace Teldalor.Tests
{
    public class UITestTests
    {
        [Fact]
        public void UIManagerLaysGroupsOutInBands()
        {
            UIManager manager = new UIManager(new System.Windows.Forms.Form { Width = 308, Height = 332 });
            Button a = new Button(), b = new Button(), c = new Button(), d = new Button(), e = new Button(), f = new Button();
            manager.add(a);
            // Controls fill the span 8 to 300 across and 16 to 300 down: one group gets all 292 by
            // 284, two bands are 134 high with a 16 gap, two columns are 142 wide with an 8 gap,
            // and three give 84-high bands and 92-wide columns.
            Assert.Equal(new System.Drawing.Rectangle(8, 16, 292, 284), a.Bounds);
            manager.add(b, c);
            Assert.Equal(new System.Drawing.Rectangle(8, 16, 292, 134), a.Bounds);
            Assert.Equal(new System.Drawing.Rectangle(158, 166, 142, 134), c.Bounds);
            manager.add(d, e, f);
            Assert.Equal(new System.Drawing.Rectangle(108, 216, 92, 84), e.Bounds);
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        static extern long XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11.so.6")]
        static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11.so.6")]
        static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, long mask, long[] xevent);

        [DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr display);

        // Sends what a window manager's close button sends: WM_PROTOCOLS with WM_DELETE_WINDOW, to
        // the top-level X window that holds the form's client window.
        static void CloseAsAUser(System.Windows.Forms.Form form)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            // The parent returned by XQueryTree is the top-level window that receives the message.
            XQueryTree(display, form.Handle, out IntPtr root, out IntPtr window, out IntPtr children, out int count);
            // 24 longs is XEvent's size on a 64-bit build; the slots follow XClientMessageEvent:
            // type, serial, send_event, display, window, message_type, format, then data.
            long[] xevent = new long[24];
            xevent[0] = 33; // ClientMessage
            xevent[4] = (long)window;
            xevent[5] = XInternAtom(display, "WM_PROTOCOLS", false);
            // Format 32 makes the data a list of longs, the first being the WM_DELETE_WINDOW atom.
            xevent[6] = 32;
            xevent[7] = XInternAtom(display, "WM_DELETE_WINDOW", false);
            // With propagate false and an empty mask, the event goes to the client that created
            // the window.
            XSendEvent(display, window, false, 0, xevent);
            XCloseDisplay(display);
        }

        [Fact]
        public void Form1ShowsThePointerIn1024By768UntilTheUserClosesIt()
        {
            Form1 form = new Form1();
            ApplicationContext context = new ApplicationContext(form);
            string title = null;
            System.Drawing.Size client = default;
            bool hung = false;
            Timer timer = new Timer { Interval = 1000 };
            // The first tick, a second after the loop starts, records the title and client size
            // and asks to close; a second tick means the loop outlived the close request.
            timer.Tick += (s, e) =>
            {
                if (title == null)
                {
                    title = form.Text;
                    client = form.ClientSize;
                    CloseAsAUser(form);
                    return;
                }
                // The quit was lost: this ends the loop another way, so that the test fails.
                timer.Stop();
                hung = true;
                context.MainForm = null;
                Application.ExitThread();
            };
            timer.Start();
            Application.Run(context);
            timer.Stop();
            // The title is expected to be two comma-separated integers, the pointer's position.
            Assert.Matches(@"^-?\d+, -?\d+$", title);
            Assert.Equal(new System.Drawing.Size(1024, 768), client);
            Assert.False(hung);
            Assert.False(form.Visible);
        }
    }
}
