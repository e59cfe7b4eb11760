using Microsoft.DirectX.Direct3D;
using Teldalor.Simulation;
using Teldalor.UI3D;
using Xunit;

// The Simulation managers and Core.TheCore are static, so frames must not interleave.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Teldalor.Tests
{
    /// <summary>
    /// Drives frames in Form1's order: state and diff updates, input into Core, Core.Update; the
    /// test reads results; the next Frame first flushes caches and states.
    /// </summary>
    static class Frames
    {
        private static bool Open;

        /// <summary>
        /// Drops the previous Core's elements from the managers, as Form1 does when it closes, so
        /// that their states no longer read the new Core.
        /// </summary>
        public static Core NewCore()
        {
            if (Core.TheCore != null)
                foreach (Element r in Core.TheCore.Root)
                {
                    r.RemoveSimulation();
                    foreach (Element ch in r.Children) ch.RemoveSimulation();
                }
            Device dev = new Device(0, DeviceType.Hardware, new System.Windows.Forms.Control(), CreateFlags.HardwareVertexProcessing,
                new[] { new PresentParameters { BackBufferWidth = 1024, BackBufferHeight = 768 } });
            return (Core.TheCore = new Core(1024, 768, true, dev));
        }

        public static void Frame(int x, int y, bool left)
        {
            if (Open)
            {
                ManagerCached.TheManagerCached.Flush();
                ManagerState.TheManagerState.Flush();
            }
            ManagerState.TheManagerState.Update();
            ManagerDiff.TheManagerDiff.Update();
            Core c = Core.TheCore;
            c.MouseButtonDown = left && !c.MouseLeftButton;
            c.MouseButtonUp = !left && c.MouseLeftButton;
            c.MouseX = x;
            c.MouseY = y;
            c.MouseLeftButton = left;
            c.Update();
            Open = true;
        }
    }
}
