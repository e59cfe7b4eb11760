/*
 * Acts as the test host window. It sizes itself so the client area is 1024 by 768, creates a
 * windowed Direct3D device and a DirectInput mouse, builds two Teldalor forms with controls, and
 * runs the whole frame loop inside Load. Each frame advances states and diffs, turns mouse deltas
 * into an absolute position and button edges, copies them into Core, updates and renders the
 * interface, then flushes caches and commits states. Cached values therefore stay fixed from input
 * through rendering within a frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Teldalor.UI3D;
using Teldalor.Simulation;

namespace UITest
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private Microsoft.DirectX.Direct3D.Device Dev;
        private Microsoft.DirectX.DirectInput.Device DInputDevice;
        private int MouseDX;
        private int MouseDY;
        private int MouseDZ;
        private int MouseScreenX;
        private int MouseScreenY;
        private int MouseX;
        private int MouseY;
        private bool MouseLeftButton, MouseRightButton, MouseMiddleButton;
        private bool OldMouseLeftButton, OldMouseRightButton, OldMouseMiddleButton;
        /// <summary>
        /// Hold this frame's button edges, derived by comparing with the Old* copies from the
        /// previous frame.
        /// </summary>
        private bool MouseButtonDown, MouseButtonUp;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        /// <summary>
        /// Passed to GetWindowLong to fetch the window's style for AdjustWindowRect.
        /// </summary>
        int GWL_STYLE = (-16);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int AdjustWindowRect(ref RECT rc, int style, bool bMenu);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int GetCursorPos(out POINT pt);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int SetCursorPos(int x, int y);

        /// <summary>
        /// Client and back-buffer size in pixels; Core also receives them as the bounds that
        /// dragged forms are clamped to.
        /// </summary>
        private int SizeW = 1024;
        private int SizeH = 768;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            RECT rc;
            rc.Left = 0;
            rc.Top = 0;
            rc.Right = SizeW;
            rc.Bottom = SizeH;
            // AdjustWindowRect grows the rectangle by the border and caption for the current
            // style, so Width and Height include them and the client area stays SizeW by SizeH.
            AdjustWindowRect(ref rc, GetWindowLong(Handle, GWL_STYLE), false);
            Width = rc.Right - rc.Left;
            Height = rc.Bottom - rc.Top;
            // Centres the window on the primary screen. Example: a 1920-wide screen and a
            // 1030-wide window give Left 960 - 515 = 445.
            Left = Screen.PrimaryScreen.Bounds.Width / 2 - Width / 2;
            Top = Screen.PrimaryScreen.Bounds.Height / 2 - Height / 2;

            PresentParameters pparams = new PresentParameters();
            pparams.Windowed = true;
            pparams.SwapEffect = SwapEffect.Copy;
            pparams.BackBufferCount = 1;
            // The back buffer matches the client size, so the pre-transformed vertices Core draws
            // map one to one onto window pixels.
            pparams.BackBufferWidth = SizeW;
            pparams.BackBufferHeight = SizeH;
            pparams.EnableAutoDepthStencil = false;
            pparams.AutoDepthStencilFormat = DepthFormat.D16;
            pparams.PresentFlag = PresentFlag.DeviceClip | PresentFlag.Video;
            pparams.DeviceWindow = this;
            // Creates a hardware device with hardware vertex processing on adapter 0, presenting
            // into this window.
            Dev = new Microsoft.DirectX.Direct3D.Device(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware, this, CreateFlags.HardwareVertexProcessing, new PresentParameters[] { pparams });

            POINT p;
            // DirectInput reports only movement, so the absolute starting position is taken from
            // the system cursor.
            GetCursorPos(out p);
            MouseScreenX = p.X;
            MouseScreenY = p.Y;
            Point pcp = PointToClient(new Point(MouseScreenX, MouseScreenY));
            MouseX = pcp.X;
            MouseY = pcp.Y;

            DInputDevice = new Microsoft.DirectX.DirectInput.Device(SystemGuid.Mouse);
            // Background and non-exclusive: the mouse is read even when the window lacks focus,
            // and other programs keep using it.
            DInputDevice.SetCooperativeLevel(Handle, CooperativeLevelFlags.Background | CooperativeLevelFlags.NonExclusive);
            DInputDevice.SetDataFormat(DeviceDataFormat.Mouse);
            DInputDevice.Acquire();

            // Has to exist before any element is built, since Form's constructor adds itself to
            // Core's Root and element caches read Core's mouse fields.
            Teldalor.UI3D.Core.TheCore = new Teldalor.UI3D.Core(SizeW, SizeH, true, Dev);

            // The frame loop runs inside Load, so the window has to be shown here or the while
            // (Visible) loop would never start.
            // Under Mono, Show() inside Load leaves the window unmapped; Hide() first makes Show()
            // map it.
            Hide();
            Show();
            Activate();

            MouseState MouseC;

            Teldalor.UI3D.Form form1 = new Teldalor.UI3D.Form(0, 0, 100, 200);

            Teldalor.UI3D.Button button1 = new Teldalor.UI3D.Button(form1, 10, 10, 50, 30);
            button1.FillColor = Color.Green;
            button1.Text = "btn";

            // form2 is added to Root after form1, so it starts above it.
            Teldalor.UI3D.Form form2 = new Teldalor.UI3D.Form(50, 50, 100, 200);

            Teldalor.UI3D.TextBox text1 = new Teldalor.UI3D.TextBox(form2, 10, 10, 80, 50);
            text1.Text = new Bind<string>(delegate { return ("aaaa aaaa aaaa aaaa aaaa aaaa aaaa"); });
            text1.FillColor = Color.Green;

            Teldalor.UI3D.ListBox list1 = new Teldalor.UI3D.ListBox(form1, 10, 60, 80, 80);
            list1.ColumnsX.Add(0);
            list1.ColumnsX.Add(50);
            list1.Items.Add(new List<string>());
            list1.Items[0].Add("(0,0)");
            list1.Items[0].Add("(0,1)");
            list1.Items.Add(new List<string>());
            list1.Items[1].Add("(1,0)");
            list1.Items[1].Add("(1,1)");
            list1.Items.Add(new List<string>());
            list1.Items[2].Add("(2,0)");
            list1.Items[2].Add("(2,1)");
            list1.FillColor = Color.Green;
            list1.SelectedTextColor = Color.Red;

            Teldalor.UI3D.ProgressBar bar1 = new Teldalor.UI3D.ProgressBar(form2, 10, 65, 80, 15);
            bar1.Progress = new Bind<double>(delegate { return (0.5); });
            bar1.BorderColor = Color.Red;
            bar1.BackColor = Color.Yellow;

            // A user's close only hides the window, and Application.Exit below closes it. Under
            // Mono, a main form closed inside DoEvents posts its quit there, where DoEvents drops
            // it, and Application.Exit's quit then goes to the destroyed window.
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };

            // The loop ends once the window is hidden or closed, no longer Visible. DoEvents keeps
            // window messages flowing meanwhile.
            while (Visible)
            {
                Application.DoEvents();

                // States advance from last frame's values before any new input is read.
                Teldalor.Simulation.ManagerState.TheManagerState.Update();
                Teldalor.Simulation.ManagerDiff.TheManagerDiff.Update();

                MouseC = DInputDevice.CurrentMouseState;
                byte[] buffer = MouseC.GetMouseButtons();
                // Indices 0, 1 and 2 are read as the left, right and middle buttons.
                MouseLeftButton = buffer[0] != 0;
                MouseRightButton = buffer[1] != 0;
                MouseMiddleButton = buffer[2] != 0;
                // Example: left down now and up last frame sets MouseButtonDown. The flags are
                // cleared only in a frame where no button changed, such as the next frame with
                // left still held.
                if ((MouseLeftButton && !OldMouseLeftButton) || (MouseRightButton && !OldMouseRightButton) || (MouseMiddleButton && !OldMouseMiddleButton))
                    MouseButtonDown = true;
                if ((!MouseLeftButton && OldMouseLeftButton) || (!MouseRightButton && OldMouseRightButton) || (!MouseMiddleButton && OldMouseMiddleButton))
                    MouseButtonUp = true;
                if ((MouseLeftButton == OldMouseLeftButton) && (MouseRightButton == OldMouseRightButton) && (MouseMiddleButton == OldMouseMiddleButton))
                    MouseButtonUp = MouseButtonDown = false;
                OldMouseLeftButton = MouseLeftButton;
                OldMouseRightButton = MouseRightButton;
                OldMouseMiddleButton = MouseMiddleButton;
                // X, Y and Z are movement since the previous read, Z being the wheel.
                MouseDX = MouseC.X;
                MouseDY = MouseC.Y;
                MouseDZ = MouseC.Z;
                // The screen position is rebuilt from deltas and clamped to the primary screen.
                // For example, on a 1920-wide screen, 1915 + 10 gives 1919. SetCursorPos then
                // moves the system cursor to match, while the window has the focus; else the
                // position follows the cursor that the user moves elsewhere.
                MouseScreenX += MouseC.X;
                MouseScreenY += MouseC.Y;
                if (MouseScreenX < 0) MouseScreenX = 0;
                if (MouseScreenX >= Screen.PrimaryScreen.Bounds.Width) MouseScreenX = Screen.PrimaryScreen.Bounds.Width - 1;
                if (MouseScreenY < 0) MouseScreenY = 0;
                if (MouseScreenY >= Screen.PrimaryScreen.Bounds.Height) MouseScreenY = Screen.PrimaryScreen.Bounds.Height - 1;
                if (Focused) SetCursorPos(MouseScreenX, MouseScreenY);
                else { GetCursorPos(out p); MouseScreenX = p.X; MouseScreenY = p.Y; }
                try
                {
                    // If the conversion throws, MouseX and MouseY keep the previous frame's
                    // values.
                    pcp = PointToClient(new Point(MouseScreenX, MouseScreenY));
                    MouseX = pcp.X;
                    MouseY = pcp.Y;
                }
                catch (Exception) { }

                // Core needs this frame's input before its Update, since the element caches
                // computed there read these fields.
                Teldalor.UI3D.Core.TheCore.MouseDX = MouseDX;
                Teldalor.UI3D.Core.TheCore.MouseDY = MouseDY;
                Teldalor.UI3D.Core.TheCore.MouseDZ = MouseDZ;
                Teldalor.UI3D.Core.TheCore.MouseX = MouseX;
                Teldalor.UI3D.Core.TheCore.MouseY = MouseY;
                Teldalor.UI3D.Core.TheCore.MouseLeftButton = MouseLeftButton;
                Teldalor.UI3D.Core.TheCore.MouseRightButton = MouseRightButton;
                Teldalor.UI3D.Core.TheCore.MouseMiddleButton = MouseMiddleButton;
                Teldalor.UI3D.Core.TheCore.MouseButtonDown = MouseButtonDown;
                Teldalor.UI3D.Core.TheCore.MouseButtonUp = MouseButtonUp;
                Teldalor.UI3D.Core.TheCore.Update();
                if (button1.OnMouseClick)
                {
                    form1.Visible = false;
                    Text += "x";
                }
                // The title shows the client position when the cursor is over no form and none is
                // being dragged, and a dash otherwise.
                if (Teldalor.UI3D.Core.TheCore.MouseOutside)
                {
                    Text = Teldalor.UI3D.Core.TheCore.MouseX.ToString() + ", " + Teldalor.UI3D.Core.TheCore.MouseY.ToString();
                }
                else
                {
                    Text = "-";
                }
                // Any exception while drawing drops this frame's image; the loop carries on. A lost
                // device is reset as soon as Direct3D allows it, and frames are dropped until then.
                try
                {
                    int result;
                    if (!Dev.CheckCooperativeLevel(out result) && result == (int)ResultCode.DeviceNotReset) Dev.Reset(pparams);
                    // Only the colour target is cleared, as no depth buffer was requested.
                    Dev.Clear(ClearFlags.Target, 0, 1.0f, 0);
                    Dev.BeginScene();
                    Teldalor.UI3D.Core.TheCore.Render(Dev);
                    Dev.EndScene();
                    Dev.Present();
                }
                catch (Exception) { }

                // Caches are flushed only after rendering so Render sees the same values as
                // Update; states are committed last, after everything that read them this frame.
                Teldalor.Simulation.ManagerCached.TheManagerCached.Flush();
                Teldalor.Simulation.ManagerState.TheManagerState.Flush();
            }
            // Unregisters each element's caches from ManagerCached before the application ends.
            form1.RemoveSimulation();
            button1.RemoveSimulation();
            form2.RemoveSimulation();
            text1.RemoveSimulation();
            list1.RemoveSimulation();
            bar1.RemoveSimulation();
            // Load only reaches here after the window has been hidden or closed, so the application
            // is ended explicitly.
            Application.Exit();
        }

        /// <summary>
        /// Sequential layout matches the Win32 POINT and RECT structures that the imported calls
        /// fill.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;        // x position of upper-left corner  
            public int Top;         // y position of upper-left corner  
            public int Right;       // x position of lower-right corner  
            public int Bottom;      // y position of lower-right corner  
        }

    }
}
