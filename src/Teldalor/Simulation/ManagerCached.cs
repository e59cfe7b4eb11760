/*
 * Keeps every Cached instance that has not been removed and resets them together. Flush clears
 * each one's flag so its next read recomputes; the host's frame loop does this once per frame.
 */
using System.Collections.Generic;

namespace Teldalor.Simulation
{
    public class ManagerCached
    {
        public static ManagerCached TheManagerCached = new ManagerCached();

        private LinkedList<ICached> Cacheds = new LinkedList<ICached>();

        public void Add(ICached cached)
        {
            Cacheds.AddLast(cached);
        }
        public void Remove(ICached cached)
        {
            Cacheds.Remove(cached);
        }

        public void Flush()
        {
            foreach (ICached cached in Cacheds)
            {
                cached.Flush();
            }
        }
    }
}
