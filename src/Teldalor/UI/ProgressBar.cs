/*
 * A child element that draws a bordered box and fills it left to right in proportion to the bound
 * Progress value. Progress is not set by the constructor and must be bound before Render runs.
 */
using System;
using System.Drawing;

using Teldalor.Simulation;
using Microsoft.DirectX.DirectDraw;

namespace Teldalor.UI
{
	public class ProgressBar : Element
	{
		public Bind<double> Progress;
		public Color BorderColor, BackColor, ForeColor;
		
		public ProgressBar(Form form, int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			form.Children.Add(this);
			Parent = form;
			BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			BackColor = Color.FromArgb(unchecked((int)0xFFFFFFFF));
			ForeColor = Color.FromArgb(unchecked((int)0xFF00FF00));
		}
		
		public override void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			backSurface.ForeColor = BorderColor;
			backSurface.FillColor = BackColor;
			backSurface.DrawBox(FullX, FullY, FullX + DX, FullY + DY);
			backSurface.ForeColor = ForeColor;
			backSurface.FillColor = ForeColor;
			// The fill is inset by one pixel. With FullX 10, DX 100 and Progress 0.5, its right
			// edge is 10 + 50 - 1 = 59.
			backSurface.DrawBox(FullX + 1, FullY + 1, FullX + (int)(Progress() * DX) - 1, FullY + DY - 1);
		}

		public override Element Update()
		{
			return null;
		}
	}
}
