#region Using directives
using System.Globalization;

using Ident.Run.Resources;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Internationalization;
using RotorGene.RGQDeviceController.Common;
#endregion

namespace Ident.Run.Utility
{
    /// <summary>
    /// Logs the cycler driver's messages through the application's logger facade, each prefixed
    /// with "[scope] " (the instrument's serial number, else its port). Every holder resolves its
    /// own instance and sets its own scope.
    /// </summary>
    public class RGQLoggerAdapter : ILog
    {
        private readonly IRalsatraLoggerFacade _logger;

        public RGQLoggerAdapter(IRalsatraLoggerFacade logger)
        {
            _logger = logger;
        }

        public string InstrumentScopeIdentifier { get; set; }

        public string PortName { get; set; }

        public void Info(object message)
        {
            string scope = string.IsNullOrEmpty(InstrumentScopeIdentifier) ? PortName : InstrumentScopeIdentifier;
            string prefix = string.IsNullOrEmpty(scope) ? string.Empty : "[" + scope + "] ";
            _logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.DeviceEngine, new FixedValueRalsatraMessage(
                StringFormatter.Format(CultureInfo.InvariantCulture, Messages.RGQLoggerAdapter_LogFormat, prefix, message)));
        }
    }
}
