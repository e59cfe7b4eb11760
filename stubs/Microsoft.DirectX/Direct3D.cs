// Stand-in for Managed DirectX's Direct3D, which is not available here: a device that draws
// pre-transformed vertices and text with System.Drawing into a back buffer and copies it into its
// window on Present. Only the types and members that Teldalor.UI3D and UITest call.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    [Flags]
    public enum VertexFormats { None = 0, Transformed = 1, Diffuse = 2 }
    public enum PrimitiveType { LineList, TriangleList }
    public enum Usage { None }
    public enum Pool { Managed }
    public enum LockFlags { None }
    public enum TextureArgument { Diffuse }
    public enum TextureOperation { SelectArg1 }
    [Flags]
    public enum ClearFlags { Target = 1 }
    public enum DeviceType { Hardware }
    [Flags]
    public enum CreateFlags { HardwareVertexProcessing = 1 }
    public enum SwapEffect { Copy }
    public enum DepthFormat { D16 }
    [Flags]
    public enum PresentFlag { DeviceClip = 1, Video = 2 }
    /// <summary>
    /// D3DERR_DEVICENOTRESET: the device was lost and can be reset now.
    /// </summary>
    public enum ResultCode { DeviceNotReset = unchecked((int)0x88760869) }
    /// <summary>
    /// Left and Top are 0: text is left- and top-aligned unless Center or VerticalCenter is set.
    /// </summary>
    [Flags]
    public enum DrawTextFormat { Left = 0, Top = 0, Center = 1, VerticalCenter = 2, WordBreak = 4 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public int BackBufferCount;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public PresentFlag PresentFlag;
        public Control DeviceWindow;
    }

    /// <summary>
    /// Not used by the callers; only declared.
    /// </summary>
    public class Surface
    {
    }

    public class TextureStage
    {
        public TextureArgument ColorArgument1;
        public TextureOperation ColorOperation;
    }

    public class VertexBuffer : IDisposable
    {
        internal readonly Array Vertices;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            Vertices = Array.CreateInstance(typeVertexType, numVerts);
        }

        /// <summary>
        /// The returned array is the buffer itself: what is written into it is what the device draws.
        /// </summary>
        public Array Lock(int offsetToLock, LockFlags flags)
        {
            return (Vertices);
        }

        public void Unlock()
        {
        }

        /// <summary>
        /// The vertices are managed memory, so there is no device memory to give back.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Device
    {
        public VertexFormats VertexFormat;
        public readonly TextureStage[] TextureState = { new TextureStage() };

        private readonly Control RenderWindow;
        private Bitmap BackBuffer;
        internal Graphics Canvas;
        private Array Stream;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters[] presentationParameters)
        {
            RenderWindow = renderWindow;
            Reset(presentationParameters);
        }

        /// <summary>
        /// This device draws into memory and is never lost: it answers true and D3D_OK (0).
        /// </summary>
        public bool CheckCooperativeLevel(out int result)
        {
            result = 0;
            return (true);
        }

        /// <summary>
        /// Makes a new back buffer of the size that the parameters give.
        /// </summary>
        public void Reset(params PresentParameters[] presentationParameters)
        {
            Canvas?.Dispose();
            BackBuffer?.Dispose();
            BackBuffer = new Bitmap(presentationParameters[0].BackBufferWidth, presentationParameters[0].BackBufferHeight);
            Canvas = Graphics.FromImage(BackBuffer);
        }

        /// <summary>
        /// Fills the back buffer with the colour, made opaque.
        /// </summary>
        public void Clear(ClearFlags flags, int color, float zdepth, int stencil)
        {
            Canvas.Clear(Color.FromArgb(unchecked((int)0xFF000000) | color));
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
            Stream = streamData.Vertices;
        }

        /// <summary>
        /// Reads each vertex as VertexFormat lays it out (Transformed: x, y, z, rhw floats; then
        /// Diffuse: an ARGB int) and draws lines or filled triangles in the first vertex's colour.
        /// </summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            int perPrimitive = primitiveType == PrimitiveType.LineList ? 2 : 3;
            GCHandle pin = GCHandle.Alloc(Stream, GCHandleType.Pinned);
            try
            {
                for (int p = 0; p < primitiveCount; p++)
                {
                    PointF[] points = new PointF[perPrimitive];
                    Color color = Color.White;
                    for (int i = 0; i < perPrimitive; i++)
                    {
                        IntPtr vertex = Marshal.UnsafeAddrOfPinnedArrayElement(Stream, startVertex + p * perPrimitive + i);
                        int offset = 0;
                        if ((VertexFormat & VertexFormats.Transformed) != 0)
                        {
                            points[i] = new PointF(ReadFloat(vertex, 0), ReadFloat(vertex, 4));
                            offset += 16;
                        }
                        if ((VertexFormat & VertexFormats.Diffuse) != 0 && i == 0)
                            color = Color.FromArgb(Marshal.ReadInt32(vertex, offset));
                    }
                    if (primitiveType == PrimitiveType.LineList)
                        using (Pen pen = new Pen(color))
                            Canvas.DrawLine(pen, points[0], points[1]);
                    else
                        using (SolidBrush brush = new SolidBrush(color))
                            Canvas.FillPolygon(brush, points);
                }
            }
            finally
            {
                pin.Free();
            }
        }

        private static float ReadFloat(IntPtr vertex, int offset)
        {
            return (BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(vertex, offset)), 0));
        }

        /// <summary>
        /// Copies the back buffer into the window's client area.
        /// </summary>
        public void Present()
        {
            using (Graphics g = RenderWindow.CreateGraphics())
                g.DrawImageUnscaled(BackBuffer, 0, 0);
        }
    }

    /// <summary>
    /// D3DX font: draws into the back buffer of the device it was made on.
    /// </summary>
    public class Font
    {
        private readonly Device Dev;
        private readonly System.Drawing.Font GdiFont;

        public Font(Device device, System.Drawing.Font font)
        {
            Dev = device;
            GdiFont = font;
        }

        /// <summary>
        /// The sprite is not used; the text is clipped to rect and wraps only with WordBreak.
        /// </summary>
        public void DrawText(object sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            using (StringFormat sf = new StringFormat())
            using (SolidBrush brush = new SolidBrush(color))
            {
                sf.Alignment = (format & DrawTextFormat.Center) != 0 ? StringAlignment.Center : StringAlignment.Near;
                sf.LineAlignment = (format & DrawTextFormat.VerticalCenter) != 0 ? StringAlignment.Center : StringAlignment.Near;
                if ((format & DrawTextFormat.WordBreak) == 0) sf.FormatFlags = StringFormatFlags.NoWrap;
                Dev.Canvas.DrawString(text, GdiFont, brush, rect, sf);
            }
        }
    }
}
