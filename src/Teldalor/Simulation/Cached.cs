/*
 * Computes a value lazily and keeps it until flushed. Each instance registers with the shared
 * ManagerCached when built, and a flush there makes the next read call the function again, so the
 * function runs at most once between flushes.
 */
using System;

namespace Teldalor.Simulation
{
    public class Cached<T> : ICached
    {
        private Func<T> FuncValue;
        private T Value;
        private bool Calculated;

        public Cached(Func<T> funcValue)
        {
            FuncValue = funcValue;
            Calculated = false;

            ManagerCached.TheManagerCached.Add(this);
        }

        public void Remove()
        {
            ManagerCached.TheManagerCached.Remove(this);
        }

        public T v()
        {
            if (Calculated)
                return Value;
            Calculated = true;
            return (Value = FuncValue.Invoke());
        }
        /// <summary>
        /// Lets a Cached&lt;T&gt; stand where a T is expected, for example a Cached&lt;bool&gt;
        /// used directly in an if.
        /// </summary>
        public static implicit operator T(Cached<T> x)
        {
            return (x.v());
        }

        public void Flush()
        {
            Calculated = false;
        }
    }
}
