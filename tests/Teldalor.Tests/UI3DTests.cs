/*
 * Drives the 3D UI core with scripted mouse frames from the Frames helper and checks button
 * clicks, form dragging with clamping, bring-to-front on press, list box selection and the
 * pointer-inside flags. Each test calls NewCore before building its forms.
 */
using System.Collections.Generic;
using System.Linq;
using Teldalor.UI3D;
using Xunit;
using static Teldalor.Tests.Frames;

namespace Teldalor.Tests
{
    public class UI3DTests
    {
        private static int Clicks(Button button, params (int x, int y, bool left)[] frames)
        {
            // Four released frames follow, so that a click that shows up late is counted too.
            (int x, int y, bool left) last = frames[frames.Length - 1];
            int clicks = 0;
            // A click is counted once for each frame in which OnMouseClick reads true.
            foreach ((int x, int y, bool left) f in frames.Concat(Enumerable.Repeat((last.x, last.y, false), 4)))
            {
                Frame(f.x, f.y, f.left);
                if (button.OnMouseClick) clicks++;
            }
            return (clicks);
        }

        [Fact]
        public void ButtonClicksOnlyWhenReleasedInsideAndEnabled()
        {
            NewCore();
            Form form = new Form(0, 0, 200, 200);
            Button button = new Button(form, 10, 10, 50, 30);
            Assert.Equal(1, Clicks(button, (20, 20, false), (20, 20, true), (20, 20, true), (20, 20, false)));
            // Pressing inside but releasing at (150, 150), outside the button, must give no click.
            Assert.Equal(0, Clicks(button, (20, 20, true), (20, 20, true), (150, 150, true), (150, 150, true), (150, 150, false)));
            button.Enabled = false;
            // A disabled button gives no click and stays in the Normal state.
            Assert.Equal(0, Clicks(button, (20, 20, true), (20, 20, true), (20, 20, false)));
            Assert.Equal(ButtonState.Normal, button.State.v());
        }

        [Fact]
        public void FormIsDraggedAndClampedToCore()
        {
            NewCore();
            Form form = new Form(0, 0, 100, 200);
            Frame(20, 20, true);
            Frame(45, 30, true);
            Assert.Equal((25, 10), (form.X, form.Y));
            // Dragging from (20, 20) to (45, 30) moved the form by (25, 10); from far off it is
            // clamped at 924 = 1024 - 100 and 568 = 768 - 200, which keeps its far edges on a 1024
            // by 768 core.
            Frame(5000, 5000, true);
            Assert.Equal((924, 568), (form.X, form.Y));
            // After release, moving the pointer no longer moves the form.
            Frame(5000, 5000, false);
            Frame(0, 0, false);
            Assert.Equal((924, 568), (form.X, form.Y));
        }

        [Fact]
        public void PressBringsTheBackPanelOrItsChildsPanelToFront()
        {
            Core core = NewCore();
            Form back = new Form(0, 0, 100, 200);
            Form front = new Form(50, 50, 100, 200);
            new Button(front, 10, 10, 80, 20);
            Frame(10, 150, true);
            Frame(10, 150, false);
            // (10, 150) lies only in back, since front starts at x 50, so back is expected at
            // Root[1], the front slot.
            Assert.Same(back, core.Root[1]);
            // (120, 70) is inside front's button, at local (70, 20); pressing a child still brings
            // its form forward.
            Frame(120, 70, true);
            Assert.Same(front, core.Root[1]);
        }

        [Fact]
        public void ListBoxSelectsThePressedRowAndClearsBelowTheLast()
        {
            NewCore();
            Form form = new Form(0, 0, 100, 200);
            ListBox list = new ListBox(form, 10, 60, 80, 80);
            for (int i = 0; i < 3; i++) list.Items.Add(new List<string> { i.ToString() });
            // An offset of 31 below the list's top is expected to select index 2, and an offset of
            // 50 lies below the last of the three rows.
            Frame(20, 60 + 31, true);
            Assert.Equal(2, list.SelectedIndex);
            Frame(20, 60 + 31, false);
            Frame(20, 60 + 50, true);
            Assert.Null(list.SelectedIndex);
        }

        [Fact]
        public void PointerIsInsideOnlyTheTopPanelAndOutsideOnlyOverNoPanelWhileNotDragging()
        {
            Core core = NewCore();
            Form back = new Form(0, 0, 100, 200);
            Form front = new Form(50, 50, 100, 200);
            Frame(60, 60, false);
            // (60, 60) is inside both forms, yet only front, made later and on top, reports the
            // pointer inside.
            Assert.False(back.MouseInside);
            Assert.True(front.MouseInside);
            Assert.False(core.MouseOutside);
            Frame(500, 500, false);
            Assert.True(core.MouseOutside);
            Frame(60, 60, true);
            // While front is dragged off to x 5000, its inside flag clears, but the core still
            // does not report the pointer outside.
            Frame(5000, 60, true);
            Assert.False(front.MouseInsideTmp);
            Assert.False(core.MouseOutside);
        }
    }
}
