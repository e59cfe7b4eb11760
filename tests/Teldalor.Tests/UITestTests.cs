using System.Windows.Forms;
using UITest;
using Xunit;

namespace Teldalor.Tests
{
    public class UITestTests
    {
        [Fact]
        public void UIManagerLaysGroupsOutInBands()
        {
            UIManager manager = new UIManager(new System.Windows.Forms.Form { Width = 308, Height = 332 });
            Button a = new Button(), b = new Button(), c = new Button(), d = new Button(), e = new Button(), f = new Button();
            manager.add(a);
            Assert.Equal(new System.Drawing.Rectangle(8, 16, 292, 284), a.Bounds);
            manager.add(b, c);
            Assert.Equal(new System.Drawing.Rectangle(8, 16, 292, 134), a.Bounds);
            Assert.Equal(new System.Drawing.Rectangle(158, 166, 142, 134), c.Bounds);
            manager.add(d, e, f);
            Assert.Equal(new System.Drawing.Rectangle(108, 216, 92, 84), e.Bounds);
        }

        [Fact]
        public void Form1ShowsThePointerInItsTitleUntilClosed()
        {
            Form1 form = new Form1();
            string title = null;
            Timer timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) => { timer.Stop(); title = form.Text; form.Close(); };
            timer.Start();
            Application.Run(form);
            Assert.Matches(@"^-?\d+, -?\d+$", title);
            Assert.False(form.Visible);
        }
    }
}
