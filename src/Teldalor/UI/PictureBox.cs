/*
 * A child element that draws its Surface into its rectangle with source colour keying. Surface
 * starts as null and must be set before rendering.
 */
using Microsoft.DirectX.DirectDraw;
using System.Drawing;

namespace Teldalor.UI
{
	public class PictureBox : Element
	{
		public Surface Surface;
		public PictureBox(Form form, int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			form.Children.Add(this);
			Parent = form;
			Surface = null;
		}
		
		public override Element Update()
		{
			return null;
		}
		public override void Render(Microsoft.DirectX.DirectDraw.Surface backSurface)
		{
			backSurface.Draw(new Rectangle(FullX, FullY, DX, DY), Surface, DrawFlags.KeySource | DrawFlags.Wait);
		}
	}
}
