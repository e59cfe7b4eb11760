/*
 * A multi-column list with one row of strings per item, where ColumnsX gives each column's left
 * offset. Update turns a left click into a row index from the mouse's y position. Render draws the
 * optional background, a highlight box for the selected row, and each cell clipped to its column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Microsoft.DirectX.DirectDraw;

namespace Teldalor.UI
{
	public class ListBox : Element
	{
		public List<List<string>> Items = new List<List<string>>();
		/// <summary>
		/// ColumnsX needs at least as many entries as the longest row, since Render indexes it by
		/// column.
		/// </summary>
		public List<int> ColumnsX = new List<int>();
		public Font Font;
		public Color BorderColor, FillColor, TextColor;
		public Color SelectedBorderColor, SelectedFillColor, SelectedTextColor;
		public bool Transparent;
		public int? SelectedIndex;
		public int LineDY;
		
		public ListBox(Form form, int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			form.Children.Add(this);
			Parent = form;
			Font = new Font("Arial", 9f);
			BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			FillColor = Color.FromArgb(unchecked((int)0xFF000000));
			TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
			SelectedBorderColor = Color.FromArgb(unchecked((int)0xFFFF0000));
			SelectedFillColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
			SelectedTextColor = Color.FromArgb(unchecked((int)0xFF000000));
			Transparent = false;
			SelectedIndex = null;
			LineDY = 15;
		}
		
		public override Element Update()
		{
			if (Core.TheCore.MouseLeftButton && OnMouseButtonDown)
			{
				// The row is the integer division of the element-relative y by the line height.
				// For example, MouseY 37 with LineDY 15 selects row 2.
				SelectedIndex = MouseY / LineDY;
			}
			// A click below the last item clears the selection. A null SelectedIndex compares
			// false, so it stays null.
			if (SelectedIndex >= Items.Count) SelectedIndex = null;
			return null;
		}
		
		public override void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			if (!Transparent)
			{
				backSurface.ForeColor = BorderColor;
				backSurface.FillColor = FillColor;
				backSurface.DrawBox(FullX, FullY, FullX + DX, FullY + DY);
			}
			for (int i = 0; i < Items.Count; i++)
			{
				if (SelectedIndex != null && SelectedIndex == i)
				{
					backSurface.ForeColor = SelectedBorderColor;
					backSurface.FillColor = SelectedFillColor;
					// The highlight spans the full width and one line height at the selected row.
					backSurface.DrawBox(FullX, FullY + SelectedIndex.Value * LineDY, FullX + DX, FullY + SelectedIndex.Value * LineDY + LineDY);
				}
				for (int j = 0; j < Items[i].Count; j++)
				{
					// A device context is taken and released for each cell.
					IntPtr ptr = backSurface.GetDc();
					try
					{
						// Each column runs to the next column's start, and the last runs to DX.
						// With ColumnsX [0, 100] and DX 250, the widths are 100 and 150.
						using (Graphics gfx = Graphics.FromHdc(ptr))
						using (SolidBrush brush = new SolidBrush((SelectedIndex != null && SelectedIndex == i) ? SelectedTextColor : TextColor))
							gfx.DrawString(Items[i][j], Font, brush, new RectangleF(FullX + ColumnsX[j], FullY + LineDY * i, (j < ColumnsX.Count - 1 ? ColumnsX[j + 1] : DX) - ColumnsX[j], LineDY));
					}
					finally
					{
						backSurface.ReleaseDc(ptr);
					}
				}
			}
		}
	}
}
