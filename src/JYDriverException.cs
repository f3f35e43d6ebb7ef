using System;

namespace VELROLIN
{
    /// <summary>
    /// The error every task class throws. ErrorCode holds the driver's or the library's code;
    /// given no message, a driver code takes the message JYError gives for it and a
    /// JYDriverExceptionPublic code takes its own name.
    /// </summary>
    public class JYDriverException : Exception
    {
        /// <summary>
        /// The driver's error code, or a JYDriverExceptionPublic value.
        /// </summary>
        public int ErrorCode { get; }

        public JYDriverException(int code, string message) : base(message)
        {
            ErrorCode = code;
        }

        public JYDriverException(int code) : this(code, JYError.GetErrorCodeMessage(code))
        {
        }

        public JYDriverException(JYDriverExceptionPublic code, string message) : this((int)code, message)
        {
        }

        public JYDriverException(JYDriverExceptionPublic code) : this(code, code.ToString())
        {
        }

        public JYDriverException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
