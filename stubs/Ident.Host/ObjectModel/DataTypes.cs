// Stand-in for the host's shared data types: the enums of experiments, samples, releases and cyclers,
// the key of one acquisition of a run profile, and how a sample's curve is drawn.
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.ObjectModel.DataTypes
{
    public enum ExperimentStatus
    {
        /// <summary>Not finished yet; a run summary taken during the run shows it.</summary>
        Running,
        Complete,
        Error,
        Aborted
    }

    public enum CyclerType
    {
        Unknown,
        Q,
        MDx
    }

    public enum RunReleaseStatus
    {
        AwaitingRelease,
        Released,
        ReleasedByUser,
        ManuallyCommittedWithSignature,
        ManuallyCommittedWithoutSignature,
        Cancelled
    }

    public enum SampleType
    {
        Sample,
        Control
    }

    public enum ControlType
    {
        None,
        PositiveControl,
        NegativeControl
    }

    /// <summary>What the sample preparation reported about a sample.</summary>
    public enum UpstreamStatus
    {
        Ok,
        UnderfilledSample,
        OverfilledSample
    }

    public enum AssayReleaseStatus
    {
        NotReleasable
    }

    public enum SampleReleaseStatus
    {
        NotReleased
    }

    public enum RunProfileEntryType
    {
        Cycling,
        Melt
    }

    public enum CurveStyle
    {
        Solid,
        Dashed,
        Dotted
    }

    /// <summary>
    /// Names one acquisition of a run profile: the channel, and the kind and 1-based index of its
    /// entry (counted among the entries of that kind). Keys are equal when these three are.
    /// </summary>
    public class AcquisitionSetupKey
    {
        public string ChannelSetupName { get; set; }

        public RunProfileEntryType RunProfileEntryType { get; set; }

        public int RunProfileEntryIndex { get; set; }

        /// <summary>The display name, filled by RunProfile.FillShortAcquisitionNames.</summary>
        public string ShortName { get; set; }

        public RalsatraMessageBase LocalizedString()
        {
            return new FixedValueRalsatraMessage(ShortName ?? ChannelSetupName);
        }

        public override bool Equals(object obj)
        {
            return obj is AcquisitionSetupKey other
                && other.ChannelSetupName == ChannelSetupName
                && other.RunProfileEntryType == RunProfileEntryType
                && other.RunProfileEntryIndex == RunProfileEntryIndex;
        }

        public override int GetHashCode()
        {
            return (ChannelSetupName ?? string.Empty).GetHashCode() ^ ((int)RunProfileEntryType << 24) ^ (RunProfileEntryIndex << 12);
        }
    }

    public class CurveVisualization
    {
        public CurveColor Color { get; set; } = new CurveColor();

        public CurveStyle Style { get; set; }
    }

    public class CurveColor
    {
        public byte Alpha { get; set; } = 255;

        public byte Red { get; set; }

        public byte Green { get; set; }

        public byte Blue { get; set; }
    }
}
