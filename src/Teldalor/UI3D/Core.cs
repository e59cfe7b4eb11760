/*
 * Holds the screen-sized root of the 2D interface: the input state the host copies in each frame,
 * the list of top-level elements, and immediate-mode drawing of outlines and filled rectangles
 * with pre-transformed vertices. Root is ordered bottom to top. Update moves any root that reports
 * a press to the end, and Render draws in list order, each root followed by its children, so later
 * entries appear above earlier ones. TheCore has to be assigned before any Form is built, since
 * Form adds itself to its Root.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Teldalor.Simulation;

namespace Teldalor.UI3D
{
    public class Core
    {
        public static Core TheCore;

        public struct MyVertex
        {
            /// <summary>
            /// Transformed means X holds screen pixels with a reciprocal-w term, so no matrices are
            /// involved; Diffuse supplies the per-vertex ARGB colour.
            /// </summary>
            public static readonly VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
            public Vector4 X;
            public int Color;
            public MyVertex(float x, float y, int color)
            {
                // z = 0 and w = 1 put the point at the front with no perspective scaling.
                X = new Vector4(x, y, 0, 1);
                Color = color;
            }
        }

        public bool AllowDragging;
        public int DX;
        public int DY;
        public List<Element> Root = new List<Element>();
        public int MouseDX;
        public int MouseDY;
        public int MouseDZ;
        public int MouseX;
        public int MouseY;
        public bool MouseLeftButton;
        public bool MouseRightButton;
        public bool MouseMiddleButton;
        public bool MouseButtonDown;
        public bool MouseButtonUp;
        /// <summary>
        /// True when no root element is hovered (its children included) and none is being dragged;
        /// recomputed at most once per frame.
        /// </summary>
        public Cached<bool> MouseOutside;
        public Microsoft.DirectX.Direct3D.Font D3DXFont;

        public Core(int dx, int dy, bool allowDragging, Device dev)
        {
            AllowDragging = allowDragging;
            DX = dx;
            DY = dy;
            MouseOutside = new Cached<bool>(
                delegate
                {
                    foreach (Element e in Root)
                    {
                        if (e.MouseInsideTmp || (e as Form).IsDragging) return (false);
                    }
                    return (true);
                });
            D3DXFont = new Microsoft.DirectX.Direct3D.Font(dev, new System.Drawing.Font("Arial", 10.0f));
        }

        public void Update()
        {
            // Roots to raise are collected first because Root can't be changed while it is being
            // enumerated.
            List<Element> Reorder = new List<Element>();
            Element e;
            foreach (Element r in Root)
            {
                e = r.Update();
                if (e != null) Reorder.Add(e);
                foreach (Element ch in r.Children) ch.Update();
            }
            // Example: Root [A, B, C] with A pressed becomes [B, C, A], putting A on top for both
            // drawing and hit tests.
            foreach (Element r in Reorder)
            {
                Root.Remove(r);
                Root.Add(r);
            }
        }

        public void Render(Device dev)
        {
            foreach (Element r in Root)
            {
                // Children are drawn after their parent and so over it; a child's TrueVisible is
                // false when its parent isn't visible.
                if (r.TrueVisible) r.Render(dev);
                foreach (Element ch in r.Children)
                {
                    if (ch.TrueVisible) ch.Render(dev);
                }
            }
        }

        /// <summary>
        /// A new buffer is built per call and released after the draw: 8 vertices form 4 segments
        /// (top, bottom, left, right).
        /// </summary>
        public static void DrawRect(Device dev, int x1, int y1, int x2, int y2, Color color)
        {
            VertexBuffer vb = new VertexBuffer(typeof(MyVertex), 8, dev, Usage.None, MyVertex.Format, Pool.Managed);
            MyVertex[] v = (MyVertex[])vb.Lock(0, LockFlags.None);
            v[0] = new MyVertex(x1, y1, color.ToArgb());
            v[1] = new MyVertex(x2, y1, color.ToArgb());
            v[2] = new MyVertex(x1, y2, color.ToArgb());
            v[3] = new MyVertex(x2, y2, color.ToArgb());
            v[4] = new MyVertex(x1, y1, color.ToArgb());
            v[5] = new MyVertex(x1, y2, color.ToArgb());
            v[6] = new MyVertex(x2, y1, color.ToArgb());
            v[7] = new MyVertex(x2, y2, color.ToArgb());
            vb.Unlock();
            // Selecting the diffuse argument makes the vertex colour the output, whatever texture
            // is bound.
            dev.TextureState[0].ColorArgument1 = TextureArgument.Diffuse;
            dev.TextureState[0].ColorOperation = TextureOperation.SelectArg1;
            dev.SetStreamSource(0, vb, 0);
            dev.VertexFormat = MyVertex.Format;
            dev.DrawPrimitives(PrimitiveType.LineList, 0, 4);
            vb.Dispose();
        }

        public static void FillRect(Device dev, int x1, int y1, int x2, int y2, Color color)
        {
            // Uses six vertices for two triangles, (x1,y1),(x2,y1),(x1,y2) and
            // (x2,y2),(x1,y2),(x2,y1), which share the diagonal from (x2,y1) to (x1,y2). The
            // buffer exists only for this call.
            VertexBuffer vb = new VertexBuffer(typeof(MyVertex), 6, dev, Usage.None, MyVertex.Format, Pool.Managed);
            MyVertex[] v = (MyVertex[])vb.Lock(0, LockFlags.None);
            v[0] = new MyVertex(x1, y1, color.ToArgb());
            v[1] = new MyVertex(x2, y1, color.ToArgb());
            v[2] = new MyVertex(x1, y2, color.ToArgb());
            v[3] = new MyVertex(x2, y2, color.ToArgb());
            v[4] = new MyVertex(x1, y2, color.ToArgb());
            v[5] = new MyVertex(x2, y1, color.ToArgb());
            vb.Unlock();
            dev.TextureState[0].ColorArgument1 = TextureArgument.Diffuse;
            dev.TextureState[0].ColorOperation = TextureOperation.SelectArg1;
            dev.SetStreamSource(0, vb, 0);
            dev.VertexFormat = MyVertex.Format;
            dev.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            vb.Dispose();
        }
    }
}
