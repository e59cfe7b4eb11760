// Stand-in for Managed DirectX's DirectInput, which is not available here: a mouse device read
// from the WinForms pointer. Only the types and members that UITest calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
    [Flags]
    public enum CooperativeLevelFlags { Background = 1, NonExclusive = 2 }
    public enum DeviceDataFormat { Mouse }

    public static class SystemGuid
    {
        public static readonly Guid Mouse = Guid.NewGuid();
    }

    public struct MouseState
    {
        private readonly byte[] Buttons;

        internal MouseState(int x, int y, byte[] buttons)
        {
            X = x;
            Y = y;
            Z = 0;
            Buttons = buttons;
        }

        /// <summary>
        /// Movement since the previous read, not a position.
        /// </summary>
        public int X { get; }
        public int Y { get; }
        public int Z { get; }

        /// <summary>
        /// Left, right and middle: non-zero while held.
        /// </summary>
        public byte[] GetMouseButtons()
        {
            return (Buttons);
        }
    }

    public class Device
    {
        private Point Last;

        public Device(Guid deviceGuid)
        {
            Last = Control.MousePosition;
        }

        public void SetCooperativeLevel(IntPtr hwnd, CooperativeLevelFlags flags)
        {
        }

        public void SetDataFormat(DeviceDataFormat format)
        {
        }

        public void Acquire()
        {
            Last = Control.MousePosition;
        }

        public MouseState CurrentMouseState
        {
            get
            {
                Point now = Control.MousePosition;
                MouseButtons held = Control.MouseButtons;
                MouseState state = new MouseState(now.X - Last.X, now.Y - Last.Y, new byte[] {
                    Down(held, MouseButtons.Left), Down(held, MouseButtons.Right), Down(held, MouseButtons.Middle) });
                Last = now;
                return (state);
            }
        }

        private static byte Down(MouseButtons held, MouseButtons button)
        {
            return ((byte)((held & button) != 0 ? 0x80 : 0));
        }
    }
}
