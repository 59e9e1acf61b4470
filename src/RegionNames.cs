namespace Ident.Run
{
    /// <summary>
    /// Names of the regions the module's screens place their child view models into. The
    /// instrument information region is the host's (Ident.Infrastructure.RegionNames).
    /// </summary>
    public static class RegionNames
    {
        public const string ExperimentInformationRegion = "ExperimentInformationRegion";
        public const string ExperimentTubesListRegion = "ExperimentTubesListRegion";
        public const string ExperimentSummaryContainerRegion = "ExperimentSummaryContainerRegion";
        public const string WindowHeaderDialogRegion = "WindowHeaderDialogRegion";
        public const string PluginInformationRegion = "PluginInformationRegion";
    }
}
