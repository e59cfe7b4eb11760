using System;
using System.Collections;
using System.Windows.Forms;

namespace UITest {
	// Class to manage the UI of a given form
	public class UIManager {
		private Form frm;
		public int left = 0;
		public int top = 0;
		public int width = 0;
		public int height = 0;
		// Create the left, top, width, and height variables, 
		// set them, plus list frm to the parameters
		public UIManager(Form f) {
			frm = f;
			left = frm.Left;
			top = frm.Top;
			width = frm.Width - 8;
			height = frm.Height - 32;
		}
		// Position all groups
		public void positionGroups() {
			// Each band's share depends on the group count, so every group is re-laid out, not
			// just the newest.
			for (int i = 0; i <= groups.Count - 1; i++) {
				((UIGroup)groups[i]).resize(0, Convert.ToInt32((double)i / groups.Count * height), width, Convert.ToInt32(1d / groups.Count * height));
			}
		}
		private ArrayList groups = new ArrayList();
		// Add a new group with one controls in it
		public void add(object o1) {
			ArrayList tmp = new ArrayList();
			tmp.Add(o1);
			// The group starts with zero size until positionGroups gives it bounds.
			groups.Add(new UIGroup(tmp));
			positionGroups();
		}
		// Add a new group with two controls in it
		public void add(object o1, object o2) {
			ArrayList tmp = new ArrayList();
			tmp.Add(o1);
			tmp.Add(o2);
			groups.Add(new UIGroup(tmp));
			positionGroups();
		}
		// Add a new group with three controls in it
		public void add(object o1, object o2, object o3) {
			ArrayList tmp = new ArrayList();
			tmp.Add(o1);
			tmp.Add(o2);
			tmp.Add(o3);
			groups.Add(new UIGroup(tmp));
			positionGroups();
		}
	}
}
