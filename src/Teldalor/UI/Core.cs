/*
 * Holds the root forms and the per-frame mouse input that every element reads through the static
 * TheCore. Update runs each root and its direct children, then moves any root that asked to come
 * forward to the end of Root. Render draws in Root order, so later roots appear on top. That
 * matches MouseInside, which scans Root from the end as topmost.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Teldalor.Simulation;

namespace Teldalor.UI
{
	public class Core
	{
		public static Core TheCore;
		
		public List<Element> Root = new List<Element>();
		public bool AllowDragging;
		public int DX, DY;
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
		
		public Cached<bool> MouseOutside;
		
		public Core(int dx, int dy, bool allowDragging)
		{
			AllowDragging = allowDragging;
			DX = dx;
			DY = dy;
			// Every root is cast to Form, so Root must contain only forms. True when no form has
			// the mouse over it and none is being dragged.
			MouseOutside = new Cached<bool>(() =>
			{
				foreach (Element el in Root)
					if (el.MouseInsideTmp || ((Form)el).IsDragging) return false;
				return true;
			});
		}
		
		/// <summary>
		/// Only roots and their direct children are updated; children's own children are not
		/// visited.
		/// </summary>
		public void Update()
		{
			List<Element> reorder = new List<Element>();
			foreach (Element el in Root)
			{
				Element front = el.Update();
				if (front != null) reorder.Add(front);
				foreach (Element child in el.Children)
				{
					child.Update();
				}
			}
			// Reordering happens after the loop because changing Root inside the foreach would
			// throw. Moving an element to the end makes it topmost for both drawing and hit
			// testing.
			foreach (Element el in reorder)
			{
				Root.Remove(el);
				Root.Add(el);
			}
		}
		public void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			// Each form is drawn before its children, so children appear over their form.
			foreach (Element el in Root)
			{
				if (el.TrueVisible)
					el.Render(backSurface);
				foreach (Element child in el.Children)
					if (child.TrueVisible)
						child.Render(backSurface);
			}
		}
	}
}
