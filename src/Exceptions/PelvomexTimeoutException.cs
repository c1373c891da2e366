using System;

namespace TalneNo.Exceptions
{
    /// <summary>
    /// Thrown when a timed receive or a request gets no message within its wait time.
    /// </summary>
    public class PelvomexTimeoutException : Exception
    {
        public PelvomexTimeoutException(String Message)
            : base(Message)
        {
        }
    }
}
