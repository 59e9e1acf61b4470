using Ident.Run.Utility;
using Xunit;

namespace Ident.Run.Tests
{
    public class ModuleStartTests
    {
        [Fact]
        public void SimulatorSettingsStartEmpty()
        {
            Assert.Empty(IdentApplicationSettings.SimulatorSettings);
        }
    }
}
