/*
 * Serves as the base for interface elements. It holds position, size, an optional Parent, and
 * per-frame cached values derived from them and from the cursor in Core.TheCore. The caches answer
 * where the element sits on screen, where the cursor is relative to it, whether it is hovered
 * without being covered, whether it is effectively visible or enabled, and whether a press or
 * release landed on it. Subclasses supply Update and Render. RemoveSimulation has to be called
 * when an element is dropped so its caches stop being flushed.
 */
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Teldalor.Simulation;

namespace Teldalor.UI3D
{
    public abstract class Element : ISimulationRemovable
    {
        public int X;
        public int Y;
        public int DX;
        public int DY;
        public Cached<int> FullX;
        public Cached<int> FullY;
        public Cached<int> MouseX;
        public Cached<int> MouseY;
        public Cached<bool> MouseInside;
        public Cached<bool> MouseInsideTmp;
        public bool Visible;
        public bool Enabled;
        public Cached<bool> TrueVisible;
        public Cached<bool> TrueEnabled;
        public Element Parent;
        public Cached<bool> OnMouseButtonDown;
        public Cached<bool> OnMouseButtonUp;
        public Cached<bool> OnMouseButtonDownTmp;
        public List<Element> Children = new List<Element>();

        public Element(int x, int y, int dx, int dy)
        {
            X = x;
            Y = y;
            DX = dx;
            DY = dy;
            FullX = new Cached<int>(
                delegate
                {
                    // Example: Parent.X 100 and X 10 give 110.
                    return (Parent == null ? X : Parent.X + X);
                });
            FullY = new Cached<int>(
                delegate
                {
                    return (Parent == null ? Y : Parent.Y + Y);
                });
            MouseX = new Cached<int>(
                delegate
                {
                    // Gives the cursor in the element's own coordinates. Example: cursor at 130,
                    // Parent.X 100 and X 10 give 20; values 0 through DX - 1 are inside
                    // horizontally.
                    return (Core.TheCore.MouseX - (Parent == null ? 0 : Parent.X) - X);
                });
            MouseY = new Cached<int>(
                delegate
                {
                    return (Core.TheCore.MouseY - (Parent == null ? 0 : Parent.Y) - Y);
                });
            // Means hovered and not covered. For a root, a later root in Root (drawn above it) or
            // one of its own visible children that contains the cursor makes this false, so a
            // press on a control doesn't count for its form. For a child, only roots above its
            // parent are checked, not siblings.
            MouseInside = new Cached<bool>(
                delegate
                {
                    if (MouseX < 0 || MouseX >= DX || MouseY < 0 || MouseY >= DY || !TrueVisible) return (false);
                    if (Parent == null)
                    {
                        for (int i = Core.TheCore.Root.Count - 1; i >= 0; --i)
                        {
                            Element e = Core.TheCore.Root[i];
                            if (e == this) break;
                            if (e.MouseX >= 0 && e.MouseX < e.DX && e.MouseY >= 0 && e.MouseY < e.DY && e.TrueVisible) return (false);
                        }
                        for (int i = Children.Count - 1; i >= 0; --i)
                        {
                            Element e = Children[i];
                            if (e.MouseX >= 0 && e.MouseX < e.DX && e.MouseY >= 0 && e.MouseY < e.DY && e.TrueVisible) return (false);
                        }
                        return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
                    }
                    else
                    {
                        for (int i = Core.TheCore.Root.Count - 1; i >= 0; --i)
                        {
                            Element e = Core.TheCore.Root[i];
                            if (e == Parent) break;
                            if (e.MouseX >= 0 && e.MouseX < e.DX && e.MouseY >= 0 && e.MouseY < e.DY && e.TrueVisible) return (false);
                        }
                        return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
                    }
                });
            // Works like MouseInside, but a root ignores its children, so a form counts as hovered
            // while the cursor is over one of its controls. A root missing from Root gives false,
            // and children simply use MouseInside.
            MouseInsideTmp = new Cached<bool>(
                delegate
                {
                    if (MouseX < 0 || MouseX >= DX || MouseY < 0 || MouseY >= DY || !TrueVisible) return (false);
                    if (Parent == null)
                    {
                        for (int i = Core.TheCore.Root.Count - 1; i >= 0; --i)
                        {
                            Element e = Core.TheCore.Root[i];
                            if (e == this) return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
                            if (e.MouseX >= 0 && e.MouseX < e.DX && e.MouseY >= 0 && e.MouseY < e.DY && e.TrueVisible) return (false);
                        }
                        return (false);
                    }
                    else
                    {
                        return (MouseInside.v());
                    }
                });
            Visible = true;
            Enabled = true;
            TrueVisible = new Cached<bool>(
                delegate
                {
                    return ((Parent == null || Parent.Visible) && Visible);
                });
            TrueEnabled = new Cached<bool>(
                delegate
                {
                    return ((Parent == null || Parent.Enabled) && Enabled);
                });
            // Passes Core's button edges through only when the element is enabled and hovered;
            // otherwise false.
            OnMouseButtonDown = new Cached<bool>(
                delegate
                {
                    return (TrueEnabled && MouseInside ? Core.TheCore.MouseButtonDown : false);
                });
            OnMouseButtonUp = new Cached<bool>(
                delegate
                {
                    return (TrueEnabled && MouseInside ? Core.TheCore.MouseButtonUp : false);
                });
            // Uses MouseInsideTmp, so a press on a child also counts for its root form, which then
            // asks to be raised.
            OnMouseButtonDownTmp = new Cached<bool>(
                delegate
                {
                    return (TrueEnabled && MouseInsideTmp ? Core.TheCore.MouseButtonDown : false);
                });
        }

        /// <summary>
        /// Returns an element for Core to move to the top of Root, or null; Core uses the value
        /// only from roots.
        /// </summary>
        public abstract Element Update();
        public abstract void Render(Device dev);

        /// <summary>
        /// Unregisters all eleven caches from ManagerCached; their values then stay as last
        /// computed.
        /// </summary>
        public virtual void RemoveSimulation()
        {
            FullX.Remove();
            FullY.Remove();
            MouseX.Remove();
            MouseY.Remove();
            MouseInside.Remove();
            MouseInsideTmp.Remove();
            TrueVisible.Remove();
            TrueEnabled.Remove();
            OnMouseButtonDown.Remove();
            OnMouseButtonUp.Remove();
            OnMouseButtonDownTmp.Remove();
        }
    }
}
