/// <summary>
/// Holds the assembly information of this assembly as constants
/// </summary>
internal sealed class ThisAssembly
{
    /// <summary>
    /// The title and product constants repeat the matching assembly attribute values as
    /// compile-time constants.
    /// </summary>
    internal const string Title = "Rotor-Gene AssayManager";
    /// <summary>
    /// Version, FileVersion and InformationalVersion match the three version attributes and must be
    /// kept in step with them by hand.
    /// </summary>
    internal const string Version = "2.1.1.0";
    internal const string FileVersion = "2.1.1.1";
    internal const string InformationalVersion = "2.1.1.125";
    internal const string Company = "Example Diagnostics Ltd.";
    internal const string Product = "Rotor-Gene AssayManager";
    internal const string Copyright = "Copyright © 2019 Example Diagnostics Ltd.";
    internal const string Description = "";
    internal const string Configuration = "";
    internal const string Trademark = "";
    internal const string Culture = "";
    /// <summary>
    /// Stored as plain text in the same form as the BuildDate metadata, so any caller needing a
    /// date must parse it.
    /// </summary>
    internal const string BuildDate = "Tue Apr 09 13:14:31 CEST 2019";
    /// <summary>
    /// SvnRevision carries the same value as both the SVNRevision and BuildVersion metadata
    /// entries.
    /// </summary>
    internal const string SvnRevision = "125";
    internal const string SourceDate = "2019/01/30 02:53:00";
    internal const string SourceRevision = "60684";

    /// <summary>
    /// private constructor
    /// </summary>
    private ThisAssembly()
    {
    }
}
