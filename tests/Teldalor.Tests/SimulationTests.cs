/*
 * Checks three simulation values against their shared singleton managers: Cached reruns its
 * function only after the cache manager flushes, State computes next values on Update but shows
 * them only after Flush, and Diff reports the change between updates.
 */
using Teldalor.Simulation;
using Xunit;

namespace Teldalor.Tests
{
    public class SimulationTests
    {
        [Fact]
        public void CachedRecomputesOnlyAfterFlush()
        {
            int runs = 0;
            Cached<int> c = new Cached<int>(() => ++runs);
            Assert.Equal(1, c.v());
            Assert.Equal(1, (int)c);
            ManagerCached.TheManagerCached.Flush();
            Assert.Equal(2, c.v());
            c.Remove();
        }

        [Fact]
        public void StatesCommitInTwoPhases()
        {
            State<int> a = null, b = null;
            // a and b read each other, so the expected swap after Flush (a becomes 2, b becomes 1)
            // shows that each update used the other's old value.
            a = new State<int>(1, x => b.v());
            b = new State<int>(2, x => a.v());
            ManagerState.TheManagerState.Update();
            Assert.Equal(1, a.v());
            ManagerState.TheManagerState.Flush();
            Assert.Equal(2, a.v());
            Assert.Equal(1, b.v());
            a.Remove();
            b.Remove();
        }

        [Fact]
        public void DiffGivesTheChangeBetweenUpdates()
        {
            int value = 13;
            Diff<int>.FuncSub = (x, y) => x - y;
            // Starting from 10, reading 13 gives 3; then reading 20 gives 20 - 13 = 7.
            Diff<int> d = new Diff<int>(10, () => value);
            d.Update();
            Assert.Equal(3, d.d());
            value = 20;
            d.Update();
            Assert.Equal(7, (int)d);
            d.Remove();
        }
    }
}
