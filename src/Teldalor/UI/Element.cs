/*
 * The shared base for forms and controls: position, size, visibility, enabled flags and mouse hit
 * testing as Cached values. Positions and mouse coordinates resolve one level up through Parent.
 * Hit testing uses Core.TheCore.Root order to decide which element is topmost. Subclasses supply
 * Update and Render, and RemoveSimulation takes down every Cached value the constructor made.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Teldalor.Simulation;
using Microsoft.DirectX.DirectDraw;

namespace Teldalor.UI
{
	public abstract class Element : ISimulationRemovable
	{
		public int X, Y;
		public int DX, DY;
		
		public Cached<int> FullX, FullY;
		
		public Cached<int> MouseX, MouseY;
		public Cached<bool> MouseInside, MouseInsideTmp;
		
		public List<Element> Children = new List<Element>();
		public bool Visible, Enabled;
		
		public Cached<bool> TrueVisible, TrueEnabled;
		
		public Element Parent;
		
		public Cached<bool> OnMouseButtonDown, OnMouseButtonUp;
		
		public Cached<bool> OnMouseButtonDownTmp;
		
		public Element(int x, int y, int dx, int dy)
		{
			X = x;
			Y = y;
			
			DX = dx;
			DY = dy;
			
			// Only the parent's X is added, so nesting deeper than form-and-child would not
			// position correctly. For example, a form at 100 and a child at 20 give FullX 120.
			FullX = new Cached<int>(() => (Parent == null ? X : Parent.X + X));
			FullY = new Cached<int>(() => (Parent == null ? Y : Parent.Y + Y));
			
			// Mouse position relative to this element's top-left. With the mouse at 130, parent at
			// 100 and X at 20, MouseX is 10.
			MouseX = new Cached<int>(() => (Core.TheCore.MouseX - (Parent == null ? 0 : Parent.X) - X));
			MouseY = new Cached<int>(() => (Core.TheCore.MouseY - (Parent == null ? 0 : Parent.Y) - Y));
			
			// True only if the mouse is within bounds, the element is visible, and no visible root
			// drawn above this element (or above its parent) covers the point. For a root element,
			// a visible child under the mouse also makes it false, so a form and its control are
			// never both inside.
			MouseInside = new Cached<bool>(() =>
			{
				if (MouseX < 0 || MouseX >= DX || MouseY < 0 || MouseY >= DY || !TrueVisible) return false;
				else if (Parent == null)
				{
					for (int i = Core.TheCore.Root.Count - 1; i >= 0; i--)
					{
						Element el = Core.TheCore.Root[i];
						if (el == this) break;
						else if (el.MouseX >= 0 && el.MouseX < el.DX && el.MouseY >= 0 && el.MouseY < el.DY && el.TrueVisible) return false;
					}
					// Children are checked only for roots, so the mouse over a control removes the
					// hit from its form.
					for (int i = Children.Count - 1; i >= 0; i--)
					{
						Element el = Children[i];
						if (el.MouseX >= 0 && el.MouseX < el.DX && el.MouseY >= 0 && el.MouseY < el.DY && el.TrueVisible) return false;
					}
					return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
				}
				else
				{
					for (int i = Core.TheCore.Root.Count - 1; i >= 0; i--)
					{
						Element el = Core.TheCore.Root[i];
						if (el == Parent) break;
						else if (el.MouseX >= 0 && el.MouseX < el.DX && el.MouseY >= 0 && el.MouseY < el.DY && el.TrueVisible) return false;
					}
					return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
				}
			});
			
			// For a root, it behaves like MouseInside but ignores children, so the form still
			// counts as hit when the mouse is over one of its controls. It is false if this
			// element is not found in Root at all.
			MouseInsideTmp = new Cached<bool>(() =>
			{
				if (MouseX < 0 || MouseX >= DX || MouseY < 0 || MouseY >= DY || !TrueVisible) return false;
				else if (Parent == null)
				{
					for (int i = Core.TheCore.Root.Count - 1; i >= 0; i--)
					{
						Element el = Core.TheCore.Root[i];
						if (el == this) return (MouseX >= 0 && MouseX < DX && MouseY >= 0 && MouseY < DY);
						else if (el.MouseX >= 0 && el.MouseX < el.DX && el.MouseY >= 0 && el.MouseY < el.DY && el.TrueVisible) return false;
					}
					return false;
				}
				else return MouseInside;
			});
			
			Visible = true;
			Enabled = true;
			
			// Only the parent's own Visible and Enabled are consulted, not the parent's
			// TrueVisible or TrueEnabled.
			TrueVisible = new Cached<bool>(() => ((Parent == null || Parent.Visible) && Visible));
			TrueEnabled = new Cached<bool>(() => ((Parent == null || Parent.Enabled) && Enabled));
			
			// These pass through the core's button-down and button-up flags only for an enabled
			// element the mouse is inside.
			OnMouseButtonDown = new Cached<bool>(() => ((TrueEnabled && MouseInside) ? Core.TheCore.MouseButtonDown : false));
			
			OnMouseButtonUp = new Cached<bool>(() => ((TrueEnabled && MouseInside) ? Core.TheCore.MouseButtonUp : false));
			
			OnMouseButtonDownTmp = new Cached<bool>(() => ((TrueEnabled && MouseInsideTmp) ? Core.TheCore.MouseButtonDown : false));
		}
		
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
		
		public abstract Element Update();
		public abstract void Render(Microsoft.DirectX.DirectDraw.Surface backSurface);
	}
}
