/*
 * A child element that shows the current value of a bound text source, read on every Render,
 * inside an optional rounded box. Text is not set by the constructor and must be bound before
 * rendering.
 */
using System;

using Teldalor.Simulation;
using Microsoft.DirectX.DirectDraw;
using System.Drawing;

namespace Teldalor.UI
{
	public class TextBox : Element
	{
		public Bind<string> Text;
		public Font Font;
		public Color BorderColor, FillColor, TextColor;
		public bool Transparent;
		
		public TextBox(Form form, int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			form.Children.Add(this);
			Parent = form;
			Font = new Font("Arial", 9f);
			BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			FillColor = Color.FromArgb(unchecked((int)0xFF000000));
			TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
			Transparent = false;
		}
		
		public override Element Update()
		{
			return null;
		}
		
		public override void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			if (!Transparent)
			{
				backSurface.ForeColor = BorderColor;
				backSurface.FillColor = FillColor;
				backSurface.DrawRoundedBox(FullX, FullY, FullX + DX, FullY + DY, 5, 5);
			}
			IntPtr ptr = backSurface.GetDc();
			try
			{
				// The text is laid out inside a 5-pixel margin on every side of the element's full
				// rectangle, and the device context is released in the finally block even on
				// failure.
				using (Graphics gfx = Graphics.FromHdc(ptr))
				using (SolidBrush brush = new SolidBrush(TextColor))
					gfx.DrawString(Text(), Font, brush, new RectangleF(FullX + 5f, FullY + 5f, DX - 10f, DY - 10f));
			}
			finally
			{
				backSurface.ReleaseDc(ptr);
			}
		}
	}
}
