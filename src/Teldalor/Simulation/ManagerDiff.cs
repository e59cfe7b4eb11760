/*
 * Tracks how much a computed value changed between calls to ManagerDiff.Update. Each Diff
 * registers itself on construction. On each Update it samples its function, stores the new value
 * minus the previous one through the shared FuncSub, and keeps the new value as the previous one.
 */
using System;
using System.Collections.Generic;

namespace Teldalor.Simulation
{
    public class ManagerDiff
    {
        public static ManagerDiff TheManagerDiff = new ManagerDiff();

        private LinkedList<IDiff> Diffs = new LinkedList<IDiff>();

        public void Add(IDiff diff)
        {
            Diffs.AddLast(diff);
        }
        public void Remove(IDiff diff)
        {
            Diffs.Remove(diff);
        }

        public void Update()
        {
            foreach (IDiff d in Diffs)
            {
                d.Update();
            }
        }
    }

    public class Diff<T> : IDiff
    {
        /// <summary>
        /// Shared by every Diff of the same T and has to be assigned before the first Update, since
        /// subtraction isn't available on a generic T.
        /// </summary>
        public static Func<T, T, T> FuncSub;

        private Func<T> FuncValue;
        private T Old;
        private T _d;

        public Diff(T defaultValue, Func<T> funcValue)
        {
            Old = defaultValue;
            FuncValue = funcValue;

            ManagerDiff.TheManagerDiff.Add(this);
        }

        public void Remove()
        {
            ManagerDiff.TheManagerDiff.Remove(this);
        }

        public T d()
        {
            return (_d);
        }
        public static implicit operator T(Diff<T> x)
        {
            return (x.d());
        }

        /// <summary>
        /// Example with int: with default 0 and a function returning 5 and then 8, d() gives 5 and
        /// then 3; before any Update it gives default(T).
        /// </summary>
        public void Update()
        {
            T val = FuncValue.Invoke();
            _d = FuncSub(val, Old);
            Old = val;
        }
    }
}
