using System;

namespace VELROLIN
{
    /// <summary>
    /// The error every task class throws. ErrorCode holds the driver's or the library's code;
    /// given no message, the exception takes the one JYError gives for that code.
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

        public JYDriverException(JYDriverExceptionPublic code) : this((int)code)
        {
        }

        public JYDriverException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
