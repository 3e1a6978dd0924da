using System.Windows;

namespace Melsatix.Translation.Events
{
    /// <summary>
    /// Self-referencing constraint: each concrete manager passes itself as TManager, so each
    /// subclass gets its own manager instance and typed source.
    /// </summary>
    public abstract class WeakEventManagerBase<TManager, TEventSource> : WeakEventManager
        where TManager : WeakEventManagerBase<TManager, TEventSource>, new()
        where TEventSource : class
    {
        /// <summary>
        /// Gets the current <see cref="WeakEventManager"/> instance for the calling thread.
        /// </summary>
        protected static TManager CurrentManager
        {
            get
            {
                var type = typeof(TManager);
                // The cast holds because the only value stored under this type key is a TManager.
                var manager = (TManager)GetCurrentManager(type);

                // Created lazily on first use per thread; later calls return the instance
                // registered here, and the new() constraint makes this construction possible.
                if (manager == null)
                {
                    manager = new TManager();
                    SetCurrentManager(type, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// Registers an event listener for a given event source.
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="listener">The listener to add.</param>
        public static void AddListener(TEventSource source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        /// <summary>
        /// Unregisters an event listener from a given event source.
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="listener">The listener to remove.</param>
        public static void RemoveListener(TEventSource source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        /// <summary>
        /// Subscribes to the event source if <paramref name="source"/> is of type <typeparamref name="TEventSource"/>.
        /// </summary>
        /// <param name="source">The event source.</param>
        protected sealed override void StartListening(object source)
        {
            // Sources passed to AddListener are TEventSource, so the cast holds for them; a source
            // of another type throws InvalidCastException.
            this.StartListening((TEventSource)source);
        }

        /// <summary>
        /// Unsubscribes from the event source if <paramref name="source"/> is of type <typeparamref name="TEventSource"/>.
        /// </summary>
        /// <param name="source">The event source.</param>
        protected sealed override void StopListening(object source)
        {
            this.StopListening((TEventSource)source);
        }

        /// <summary>
        /// Subscribes to the event source.
        /// </summary>
        /// <param name="source">The event source.</param>
        protected abstract void StartListening(TEventSource source);

        /// <summary>
        /// Unsubscribes from the event source.
        /// </summary>
        /// <param name="source">The event source.</param>
        protected abstract void StopListening(TEventSource source);
    }
}
