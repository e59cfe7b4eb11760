/*
 * A top-level window that registers itself in Core.TheCore.Root and owns child controls. Each
 * Update it either asks to be brought to the front (when clicked anywhere on it, including over
 * children) or moves with the mouse while dragged. It then clamps its position to the core's
 * screen size.
 */
using System.Collections.Generic;
using System.Drawing;

using Teldalor.Simulation;
using Microsoft.DirectX.DirectDraw;

namespace Teldalor.UI
{
	public class Form : Element
	{
		public Color BorderColor, FillColor;
		
		public State<bool> IsDragging;
		
		public Form(int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			Core.TheCore.Root.Add(this);
			BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			FillColor = Color.FromArgb(unchecked((int)0xFF000000));
			// Dragging starts when a button goes down inside with the left button held, and stops
			// on a button-up inside. Otherwise it keeps its state, and it is forced off when the
			// core disallows dragging.
			IsDragging = new State<bool>(false, (state) =>
			{
				if (!Core.TheCore.AllowDragging) return false;
				else if (OnMouseButtonDown && Core.TheCore.MouseLeftButton) return true;
				else if (OnMouseButtonUp) return false;
				else return state;
			});
		}
		
		public override void RemoveSimulation()
		{
			IsDragging.Remove();
			base.RemoveSimulation();
		}
		
		public override Element Update()
		{
			// On a click frame the form returns itself so Core moves it to the top, and it skips
			// moving and clamping for that frame.
			if (OnMouseButtonDownTmp) return this;
			else
			{
				if (IsDragging)
				{
					X += Core.TheCore.MouseDX;
					Y += Core.TheCore.MouseDY;
				}
				if (X < 0) X = 0;
				if (Y < 0) Y = 0;
				// This keeps the right edge inside the screen. With core DX = 800, form DX = 200
				// and X = 650, X becomes 600.
				if (X + DX >= Core.TheCore.DX) X = Core.TheCore.DX - DX;
				if (Y + DY >= Core.TheCore.DY) Y = Core.TheCore.DY - DY;
				if (DX > Core.TheCore.DX) DX = Core.TheCore.DX;
				if (DY > Core.TheCore.DY) DY = Core.TheCore.DY;
				return null;
			}
		}
		
		public override void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			backSurface.ForeColor = BorderColor;
			backSurface.FillColor = FillColor;
			backSurface.DrawRoundedBox(X, Y, X + DX, Y + DY, 5, 5);
		}
	}
}
