using System;

namespace Ixriren.Framework
{
    /// <summary>
    /// Represents a disposable factory capable of creating disposable instances based on a provided delegate.
    /// </summary>
    public static class DisposableFactory
    {
        /// <summary>
        /// Runs its action at most once: the action is cleared after the first Dispose, so repeated
        /// calls do nothing.
        /// </summary>
        private class GenericDisposable : IDisposable
        {
            private Action DisposeAction;

            public GenericDisposable(Action disposeAction)
            {
                this.DisposeAction = disposeAction;
            }

            public void Dispose()
            {
                if (DisposeAction != null)
                {
                    DisposeAction();
                }

                DisposeAction = null;
            }
        }

        /// <summary>
        /// Creates a disposable instance based on a provided delegate.
        /// </summary>
        /// <param name="disposeAction">The generic delegate that describes the action to perform when the instance is being disposed.</param>
        /// <returns>The disposable instance.</returns>
        public static IDisposable Create(Action disposeAction)
        {
         // A null action is allowed and gives a disposable that does nothing.
         return new GenericDisposable(disposeAction);
        }

        /// <summary>
        /// Creates a disposable instance based on a provided delegate.
        /// </summary>
        /// <param name="createAction">The generic delegate that describes the action to perform when the instance is being created.</param>
        /// <param name="disposeAction">The generic delegate that describes the action to perform when the instance is being disposed.</param>
        /// <returns>The disposable instance.</returns>
        public static IDisposable Create(Action createAction, Action disposeAction)
        {
            // Both delegates are required here, and createAction runs immediately, before the
            // disposable is returned.
            Check.ArgumentNotNull(createAction, "createAction");
            Check.ArgumentNotNull(disposeAction, "disposeAction");

            createAction();

            return new GenericDisposable(disposeAction);
        }
    }
}
