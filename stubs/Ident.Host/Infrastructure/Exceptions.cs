// Stand-in for the host's exceptions of instrument handling: a failed instrument configuration or
// update, and a failure to reach a cycler's port.
using System;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Infrastructure.Exceptions
{
    public class InstrumentManagementException : RalsatraException
    {
        public InstrumentManagementException(RalsatraMessageBase message)
            : base(message)
        {
        }
    }
}

namespace Ident.Infrastructure.Utility.Exceptions
{
    public class HWStatusControllerException : RalsatraException
    {
        public HWStatusControllerException(RalsatraMessageBase message)
            : base(message)
        {
        }

        public HWStatusControllerException(RalsatraMessageBase message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
