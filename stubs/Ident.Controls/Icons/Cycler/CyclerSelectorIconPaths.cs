// Stand-in for the host application's control library Ident.Controls: the cycler icons the module's
// preview view models return, as URIs of icons in this assembly. The URIs are relative
// ("/Ident.Controls;component/Icons/Cycler/<Name>.png"), so they can be created where WPF's pack
// scheme is not registered (Mono). The icon images themselves are missing art and are not included.
using System;

namespace Ident.Controls.Icons.Cycler
{
    public static class CyclerSelectorIconPaths
    {
        public static Uri CyclerActiveIconUri { get; } = Icon("CyclerActive");
        public static Uri CyclerCompletedIconUri { get; } = Icon("CyclerCompleted");
        public static Uri CyclerDisabledIconUri { get; } = Icon("CyclerDisabled");
        public static Uri CyclerEnabledIconUri { get; } = Icon("CyclerEnabled");
        public static Uri CyclerErrorIconUri { get; } = Icon("CyclerError");
        public static Uri CyclerMDxActiveIconUri { get; } = Icon("CyclerMDxActive");
        public static Uri CyclerMDxCompletedIconUri { get; } = Icon("CyclerMDxCompleted");
        public static Uri CyclerMDxDisabledIconUri { get; } = Icon("CyclerMDxDisabled");
        public static Uri CyclerMDxEnabledIconUri { get; } = Icon("CyclerMDxEnabled");
        public static Uri CyclerMDxErrorIconUri { get; } = Icon("CyclerMDxError");
        public static Uri CyclerUnregisteredIconUri { get; } = Icon("CyclerUnregistered");
        public static Uri StatusCalibrationRequiredIconUri { get; } = Icon("StatusCalibrationRequired");
        public static Uri StatusCompletedActiveIconUri { get; } = Icon("StatusCompletedActive");
        public static Uri StatusCompletedIconUri { get; } = Icon("StatusCompleted");
        public static Uri StatusErrorActiveIconUri { get; } = Icon("StatusErrorActive");
        public static Uri StatusErrorIconUri { get; } = Icon("StatusError");
        public static Uri StatusUnpluggedActiveIconUri { get; } = Icon("StatusUnpluggedActive");
        public static Uri StatusUnpluggedPassiveIconUri { get; } = Icon("StatusUnpluggedPassive");

        private static Uri Icon(string name)
        {
            return new Uri(ComponentResources.Root + "Icons/Cycler/" + name + ".png", UriKind.Relative);
        }
    }
}
