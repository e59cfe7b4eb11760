/*
 * Provides double-buffered state: each State holds a current value and computes the next one from
 * it. ManagerState.Update computes every Next from the unchanged Currents, and Flush then commits
 * them all. States that read each other during Update therefore see only the previous step's
 * values, and Update has to come before Flush.
 */
using System;
using System.Collections.Generic;

namespace Teldalor.Simulation
{
    public class ManagerState
    {
        public static ManagerState TheManagerState = new ManagerState();

        private LinkedList<IState> States = new LinkedList<IState>();

        public void Add(IState state)
        {
            States.AddLast(state);
        }
        public void Remove(IState state)
        {
            States.Remove(state);
        }

        public void Update()
        {
            foreach (IState s in States)
            {
                s.Update();
            }
        }

        public void Flush()
        {
            foreach (IState s in States)
            {
                s.Flush();
            }
        }
    }

    public class State<T> : IState
    {
        private Func<T, T> FuncState;
        private T Current;
        /// <summary>
        /// Holds default(T) until the first Update, so a Flush with no Update before it sets
        /// Current to default(T).
        /// </summary>
        private T Next;

        public State(T defaultValue, Func<T, T> funcState)
        {
            Current = defaultValue;
            FuncState = funcState;

            ManagerState.TheManagerState.Add(this);
        }

        public void Remove()
        {
            ManagerState.TheManagerState.Remove(this);
        }

        public T v()
        {
            return (Current);
        }
        public static implicit operator T(State<T> x)
        {
            return (x.v());
        }

        public void Update()
        {
            // Example: default 0 and x => x + 1 give Next 1, while v() keeps returning 0 until
            // Flush.
            Next = FuncState.Invoke(Current);
        }
        public void Flush()
        {
            Current = Next;
        }
    }
}
