/*
 * Implements a draggable top-level panel. It adds itself on top of Core's Root when built, follows
 * the cursor while a press on it is held, stays clamped inside Core's area, and asks to be raised
 * on any press over it or its children.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Teldalor.Simulation;

namespace Teldalor.UI3D
{
    public class Form : Element
    {
        public Color BorderColor;
        public Color FillColor;
        public bool IsDragging;

        private int OldMouseX;
        private int OldMouseY;

        public Form(int x, int y, int dx, int dy)
            : base(x, y, dx, dy)
        {
            Core.TheCore.Root.Add(this);
            BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
            FillColor = Color.FromArgb(unchecked((int)0xFF000000));
        }

        public override void RemoveSimulation()
        {
            base.RemoveSimulation();
        }

        public override Element Update()
        {
            if (Core.TheCore.AllowDragging)
            {
                if (OnMouseButtonDown)
                {
                    IsDragging = true;
                    OldMouseX = MouseX;
                    OldMouseY = MouseY;
                }
                // Any release ends the drag, even one made away from the form.
                if (Core.TheCore.MouseButtonUp) IsDragging = false;
                if (IsDragging)
                {
                    // MouseX was computed with the pre-move X, so it keeps the grab offset.
                    // Example: grabbed at local 20, a 5-pixel move reads 25 and shifts X by 5,
                    // after which the local position is 20 again.
                    X += MouseX - OldMouseX;
                    Y += MouseY - OldMouseY;
                    if (X < 0) X = 0;
                    if (Y < 0) Y = 0;
                    // Example: with Core.DX 1024 and DX 100, an X of 930 is pulled back to 924.
                    if (X + DX >= Core.TheCore.DX) X = Core.TheCore.DX - DX;
                    if (Y + DY >= Core.TheCore.DY) Y = Core.TheCore.DY - DY;
                    if (DX > Core.TheCore.DX) DX = Core.TheCore.DX;
                    if (DY > Core.TheCore.DY) DY = Core.TheCore.DY;
                }
            }
            if (OnMouseButtonDownTmp)
            {
                return (this);
            }
            else
                return (null);
        }

        public override void Render(Device dev)
        {
            Core.FillRect(dev, X, Y, X + DX, Y + DY, FillColor);
            Core.DrawRect(dev, X, Y, X + DX, Y + DY, BorderColor);
        }
    }
}
