using System;

namespace VELROLIN
{
    /// <summary>
    /// Holds an exception that a worker thread handed over, so that it can be raised on the
    /// caller's thread.
    /// </summary>
    internal class JYDriverThreadExceptionManager
    {
        private readonly object _lock = new object();
        private Exception _exception;

        public void ClearThreadExceptions()
        {
            lock (_lock)
            {
                _exception = null;
            }
        }

        /// <summary>
        /// Hands over an exception from a worker thread.
        /// </summary>
        public void SetThreadException(Exception ex)
        {
            lock (_lock)
            {
                _exception = ex;
            }
        }

        /// <summary>
        /// Throws the exception handed over, if any, and forgets it.
        /// </summary>
        public void ReportThreadExceptions()
        {
            Exception ex;
            lock (_lock)
            {
                ex = _exception;
                _exception = null;
            }
            if (ex != null)
            {
                throw ex as JYDriverException ?? new JYDriverException(ex.Message, ex);
            }
        }
    }
}
