namespace Teldalor
{
    namespace Simulation
    {

        /// <summary>
        /// Обозначает возможность основного цикла удалить симуляцию.
        /// </summary>
        public interface ISimulationRemovable
        {
            /// <summary>
            /// Called when an element is dropped, so its cached values stop being refreshed by the
            /// main loop.
            /// </summary>
            void RemoveSimulation();
        }



        /// <summary>
        /// Делегат, обеспечивающий ленивые вычисления.
        /// </summary>
        /// <typeparam name="T">Вычисляемый тип.</typeparam>
        /// <returns>Вычисленное значение.</returns>
        public delegate T Bind<T>();





        
        /// <summary>
        /// Обозначает возможность "лениво" сбрасывать кэш.
        /// </summary>
        public interface ICached
        {
            /// <summary>
            /// Clears the cached value so it is computed again on the next read.
            /// </summary>
            void Flush();
        }





        /// <summary>
        /// Обозначает возможность изменять кэш мутабельных значений.
        /// </summary>
        public interface IState
        {
            /// <summary>
            /// Advances to the next state, computed from the current one.
            /// </summary>
            void Update();
            void Flush();
        }





        /// <summary>
        /// Обозначает возможность изменять кэш значений "разности состояний".
        /// </summary>
        public interface IDiff
        {
            /// <summary>
            /// Records the new value paired with the previous one, so a change between updates can
            /// be detected.
            /// </summary>
            void Update();
        }
    }

}
