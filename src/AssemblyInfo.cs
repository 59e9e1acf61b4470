using System.Reflection;

[assembly: AssemblyTitle("Rotor-Gene AssayManager")]
[assembly: AssemblyVersion("2.1.1.0")]
[assembly: AssemblyFileVersion("2.1.1.1")]
[assembly: AssemblyInformationalVersion("2.1.1.125")]
[assembly: AssemblyCompany("Example Diagnostics Ltd.")]
[assembly: AssemblyProduct("Rotor-Gene AssayManager")]
[assembly: AssemblyCopyright("Copyright © 2019 Example Diagnostics Ltd.")]
[assembly: AssemblyMetadata("BuildDate", "Tue Apr 09 13:14:31 CEST 2019")]
[assembly: AssemblyMetadata("SVNRevision", "125")]
[assembly: AssemblyMetadata("BuildVersion", "125")]
[assembly: AssemblyMetadata("SourceDate", "2019/01/30 02:53:00")]
[assembly: AssemblyMetadata("SourceRevision", "60684")]
