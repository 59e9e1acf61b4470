// Stand-in for the host's shared names: its region and environment names, the texts it lends the
// modules, and the attribute names of the cycler's thermal model.
namespace Ident.Infrastructure
{
    public static class RegionNames
    {
        public const string InstrumentInformationRegion = "InstrumentInformationRegion";
    }

    public static class Localization
    {
        public static string TubeListView_ViewModel_DisplayName => "Tube list";
    }

    /// <summary>Attribute names and values of the thermal model's coefficients and observations.</summary>
    public static class IdentString
    {
        public const string ThermalModelAttributeKeyVolume = "volume";
        public const string ThermalModelAttributeKeyState = "state";
        public const string ThermalModelAttributeKeyOil = "oil";
        public const string ThermalModelAttributeKeyTransition = "transition";
        public const string ThermalModelAttributeValueStateTransition = "transition";
        public const string ThermalModelAttributeValueStateOil = "oil";
    }
}

namespace Ident.Infrastructure.Environments
{
    /// <summary>The host's environments (its main screens), by key.</summary>
    public enum Environmental
    {
        Approval
    }
}
