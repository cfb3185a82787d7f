// Stand-in helper for XNA's asynchronous Begin.../End... calls (GamerServices, Net), which MonoGame does not have.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The IAsyncResult of a Begin... call. The stand-in services answer at once, so the work runs inside
    /// the Begin... call; End... hands back its result or throws what the work threw.
    /// </summary>
    internal sealed class CompletedOperation : IAsyncResult
    {
        private readonly object result;
        private readonly Exception error;
        private ManualResetEvent waitHandle;

        private CompletedOperation(object result, Exception error, object asyncState)
        {
            this.result = result;
            this.error = error;
            AsyncState = asyncState;
        }

        public object AsyncState { get; }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (this)
                {
                    if (waitHandle == null)
                    {
                        waitHandle = new ManualResetEvent(true);
                    }
                    return waitHandle;
                }
            }
        }

        internal static IAsyncResult Run(Func<object> work, AsyncCallback callback, object asyncState)
        {
            object result = null;
            Exception error = null;
            try
            {
                result = work();
            }
            catch (Exception e)
            {
                error = e;
            }
            CompletedOperation operation = new CompletedOperation(result, error, asyncState);
            if (callback != null)
            {
                callback(operation);
            }
            return operation;
        }

        internal static T End<T>(IAsyncResult asyncResult)
        {
            CompletedOperation operation = asyncResult as CompletedOperation;
            if (operation == null)
            {
                throw new ArgumentException("The IAsyncResult was not returned by the matching Begin call.", nameof(asyncResult));
            }
            if (operation.error != null)
            {
                ExceptionDispatchInfo.Capture(operation.error).Throw();
            }
            return (T)operation.result;
        }
    }
}
