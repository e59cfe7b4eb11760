/*
 * Lays out a row of controls side by side inside a rectangle: resize records the bounds, and
 * positionControls splits the width into equal columns, setting each control's position and size
 * through late binding.
 */
using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace UITest {
	public class UIGroup {
		public int left = 0;
		public int top = 0;
		public int width = 0;
		public int height = 0;
		public ArrayList controls = new ArrayList();
		public UIGroup(ArrayList c) {
			controls = c;
		}
		public UIGroup(int l, int t, int w, int h, ArrayList c) {
			resize(l, t, w, h);
			controls = c;
			// resize ran against the empty default list, so the new controls are positioned again
			// here.
			positionControls();
		}
		public void resize(int l, int t, int w, int h) {
			left = l;
			top = t;
			width = w;
			height = h;
			positionControls();
		}
		private void positionControls() {
			for (int i = 0; i <= controls.Count - 1; i++) {
				// With 2 controls and width 200, the second gets left 108 and width 92.
				setProperty(controls[i], "left", (double)i / controls.Count * width + 8d);
				setProperty(controls[i], "top", top + 16);
				setProperty(controls[i], "width", 1d / controls.Count * width - 8d);
				setProperty(controls[i], "height", height - 16);
			}
		}
		// Sets a property on a control of any type, converting the value as needed
		private static void setProperty(object o, string name, object value) {
			NewLateBinding.LateSet(o, null, name, new object[] { value }, null, null);
		}
	}
}
