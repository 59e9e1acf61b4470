// Stand-in for the framework's exceptions: an exception carries a message object whose text is
// formatted for the user.
using System;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Foundation.Exceptions
{
    public class RalsatraException : Exception
    {
        public RalsatraException(RalsatraMessageBase message)
            : base(message.ToStringUI())
        {
            MessageWrapper = message;
        }

        public RalsatraException(RalsatraMessageBase message, Exception innerException)
            : base(message.ToStringUI(), innerException)
        {
            MessageWrapper = message;
        }

        public RalsatraMessageBase MessageWrapper { get; }
    }

    /// <summary>Raised when stored data cannot be read or written.</summary>
    public class PersistenceException : RalsatraException
    {
        public PersistenceException(RalsatraMessageBase message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>Whether the exception or any of its inner exceptions is a T.</summary>
        public static bool IsOrContainsExceptionOfType<T>(this Exception exception) where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is T) return true;
            }

            return false;
        }
    }
}
