/*
 * A clickable button element that belongs to a form, drawn either as a rounded box with text or as
 * one of three pictures. A State<ButtonState> machine moves between Normal, Hovered and Pressed
 * each step, driven by the element's MouseInside, TrueEnabled and the core's left-button flag. A
 * Diff over that state turns the step from Pressed back to Hovered into PressedToHovered.
 * OnMouseClick is true on that step. Render picks colours or a picture from the current State.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Teldalor.Simulation;
using Microsoft.DirectX.DirectDraw;

namespace Teldalor.UI
{
	/// <summary>
	/// PressedToHovered is never returned by the State function; it only appears as a Diff result
	/// marking a completed click.
	/// </summary>
	public enum ButtonState { Normal, Hovered, Pressed, PressedToHovered }
	public class Button : Element
	{
		public string Text;
		public Font Font;
		public int TextX, TextY;
		public int TextDX, TextDY;
		
		bool PictureMode;
		public Color BorderColor, FillColor, TextColor;
		public Color HoveredBorderColor, HoveredFillColor, HoveredTextColor;
		public Color PressedBorderColor, PressedFillColor, PressedTextColor;
		public Surface Picture;
		public Surface HoveredPicture;
		public Surface PressedPicture;
		
		public State<ButtonState> State;
		
		Diff<ButtonState> dState;
		
		public Cached<bool> OnMouseClick;
		
		public Button(Form form, int x, int y, int dx, int dy)
			: base(x, y, dx, dy)
		{
			form.Children.Add(this);
			Parent = form;
			Text = "Button";
			Font = new Font("Arial", 9f);
			TextX = 5;
			TextY = 5;
			TextDX = dx - 10;
			TextDY = dy - 10;
			BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			FillColor = Color.FromArgb(unchecked((int)0xFF000000));
			TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
			HoveredBorderColor = Color.FromArgb(unchecked((int)0xFFFF0000));
			HoveredFillColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
			HoveredTextColor = Color.FromArgb(unchecked((int)0xFFFF0000));
			PressedBorderColor = Color.FromArgb(unchecked((int)0xFF00FF00));
			PressedFillColor = Color.FromArgb(unchecked((int)0xFFFF0000));
			PressedTextColor = Color.FromArgb(unchecked((int)0xFF0000FF));
			
			// The lambda receives the current state and returns the next one, so each step depends
			// only on the previous state and the current mouse and enabled flags.
			State = new State<ButtonState>(ButtonState.Normal, (ButtonState state) =>
			{
				// A disabled button, or one whose form is disabled, is forced to Normal, so it can
				// never reach Pressed and OnMouseClick cannot fire.
				if (!TrueEnabled) return ButtonState.Normal;
				else if (state == ButtonState.Normal)
				{
					if (MouseInside)
					{
						if (Core.TheCore.MouseLeftButton) return ButtonState.Pressed;
						else return ButtonState.Hovered;
					}
					else return ButtonState.Normal;
				}
				else if (state == ButtonState.Hovered)
				{
					if (MouseInside)
					{
						if (Core.TheCore.MouseLeftButton) return ButtonState.Pressed;
						else return ButtonState.Hovered;
					}
					else return ButtonState.Normal;
				}
				else if (state == ButtonState.Pressed)
				{
					// Pressed holds while the left button stays down, even if the mouse leaves. On
					// release it becomes Hovered if the mouse is still inside (a click) and Normal
					// otherwise (a cancelled press).
					if (Core.TheCore.MouseLeftButton) return ButtonState.Pressed;
					else
					{
						if (MouseInside) return ButtonState.Hovered;
						else return ButtonState.Normal;
					}
				}
				else return ButtonState.Normal;
			});
			// FuncSub is static on Diff<ButtonState>, so every Button shares it and each
			// constructor assigns it again. It maps the pair (Hovered, Pressed) to
			// PressedToHovered and otherwise returns its first argument.
			Diff<ButtonState>.FuncSub = (a, b) => (a == ButtonState.Hovered && b == ButtonState.Pressed ? ButtonState.PressedToHovered : a);
			dState = new Diff<ButtonState>(ButtonState.Normal, () => State);
			// True only when dState equals PressedToHovered, that is, on the step where a press is
			// released over the button.
			OnMouseClick = new Cached<bool>(() => (dState == ButtonState.PressedToHovered));
		}
		
		public override void RemoveSimulation()
		{
			// The button's own simulation values are removed before the base removes the shared
			// Element ones.
			State.Remove();
			dState.Remove();
			OnMouseClick.Remove();
			base.RemoveSimulation();
		}
		
		public override Element Update()
		{
			return null;
		}
		
		public override void Render(Surface backSurface)
		{
			if (!PictureMode)
			{
				if (State == ButtonState.Normal)
				{
					backSurface.ForeColor = BorderColor;
					backSurface.FillColor = FillColor;
				}
				else if (State == ButtonState.Hovered)
				{
					backSurface.ForeColor = HoveredBorderColor;
					backSurface.FillColor = HoveredFillColor;
				}
				else if (State == ButtonState.Pressed)
				{
					backSurface.ForeColor = PressedBorderColor;
					backSurface.FillColor = PressedFillColor;
				}
				// Corners are rounded with a 5-pixel radius in both directions. The box spans
				// FullX..FullX+DX, so it follows the parent form's position.
				backSurface.DrawRoundedBox(FullX, FullY, FullX + DX, FullY + DY, 5, 5);
				
				Color color = new Color();
				if (State == ButtonState.Normal)
					color = TextColor;
				else if (State == ButtonState.Hovered)
					color = HoveredTextColor;
				else if (State == ButtonState.Pressed)
					color = PressedTextColor;
				
				IntPtr ptr = backSurface.GetDc();
				try
				{
					// The text rectangle is offset from the button's full position. With the
					// defaults and dx = 80, text starts 5 px in and is 70 px wide, leaving a 5 px
					// margin on each side.
					using (Graphics gfx = Graphics.FromHdc(ptr))
					using (SolidBrush brush = new SolidBrush(color))
						gfx.DrawString(Text, Font, brush, new RectangleF(FullX + TextX, FullY + TextY, TextDX, TextDY));
				}
				finally
				{
					// The finally releases the surface's device context even if DrawString throws.
					backSurface.ReleaseDc(ptr);
				}
			}
			else
			{
				Surface picture = null;
				
				if (State == ButtonState.Normal)
				{
					picture = Picture;
				}
				else if (State == ButtonState.Hovered)
				{
					picture = HoveredPicture;
				}
				else if (State == ButtonState.Pressed)
				{
					picture = PressedPicture;
				}
				
				// The picture is drawn into the button's rectangle with source colour keying, and
				// DrawFlags.Wait makes the call wait until the draw can be done.
				backSurface.Draw(new Rectangle(FullX, FullY, DX, DY), picture, DrawFlags.KeySource | DrawFlags.Wait);
			}
		}
		
	}
}
