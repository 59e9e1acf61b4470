using System;
using System.Linq;
using System.Reflection;
using Ident.Host;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Unity;

namespace Ident.Run.Example
{
    /// <summary>
    /// The host's part: a container with the host services and their data (one rotor type, the
    /// simulator's optics and firmware, a signed-in user, one assay profile), and a worklist.
    /// </summary>
    public static class ExampleHost
    {
        public const string RotorTypeName = "72-Well Rotor";
        public static readonly ApplicationMode Mode = new ApplicationMode("Research", "Research use");

        public static HostServices Create(IUnityContainer container)
        {
            // WPF is missing under Mono: there the first load of a view type (a WPF control) fails
            // once, and later loads succeed. Loading the module's types takes that failure here, so
            // RunModule.Initialize can register its views (they are registered, never created).
            try { typeof(RunModule).Assembly.GetTypes(); } catch (ReflectionTypeLoadException) { }

            var host = HostServices.Register(container);
            host.MasterData.AddRotorType(new RotorType { Name = RotorTypeName, NumberOfTubes = 72 });
            var optics = new OpticalConfiguration { OpticalId = 2, Name = "Green optics" };
            optics.Emittors.Add(new OpticalEmittor { Position = 1, Name = "Led470" });
            optics.Detectors.Add(new OpticalDetector { Position = 1, Name = "Filter510" });
            host.OpticalConfigurations.Add(optics);
            var firmware = new FirmwareVersion { Major = 2, Minor = 6, Build = 75 };
            host.FirmwareVersions.Add(firmware);
            host.MasterData.AddShootLocation(firmware, new ShootLocation { Name = "Shoot A", Position = 1.5 });
            var user = new User { UserName = "operator", Password = "secret" };
            user.Permissions.Add(Ident.Infrastructure.Interfaces.UserPermissions.Identifier.Command_Stop);
            host.Session.AddUser(user);
            host.Session.StartSession(user.UserName, Mode);
            host.AssayProfiles.Add(CreateAssayProfile(host));
            return host;
        }

        /// <summary>A hold, 40 cycles acquiring the Green channel at 60 degrees, and a melt.</summary>
        public static AssayProfile CreateAssayProfile(HostServices host)
        {
            var runProfile = new RunProfile();
            runProfile.ChannelSetups.Add(new ChannelSetup { Name = "Green", Source = Source.Led470, Detector = Detector.Filter510, Gain = 5 });
            runProfile.RunProfileEntries.Add(new HoldRunProfileEntry { Temperature = 95, Duration = 120 });
            var cycling = new CyclingRunProfileEntry { NumberOfRepetitions = 40 };
            cycling.CyclingSteps.Add(new CyclingStep { Temperature = 95, Duration = 10 });
            var annealing = new CyclingStep { Temperature = 60, Duration = 20 };
            annealing.AcquisitionSetupKeys.Add(new AcquisitionSetupKey { ChannelSetupName = "Green", RunProfileEntryType = RunProfileEntryType.Cycling, RunProfileEntryIndex = 1 });
            cycling.CyclingSteps.Add(annealing);
            runProfile.RunProfileEntries.Add(cycling);
            var melt = new MeltRunProfileEntry { StartTemperature = 65, EndTemperature = 95, TemperatureStep = 1, HoldTime = 5 };
            melt.AcquisitionSetupKeys.Add(new AcquisitionSetupKey { ChannelSetupName = "Green", RunProfileEntryType = RunProfileEntryType.Melt, RunProfileEntryIndex = 1 });
            runProfile.RunProfileEntries.Add(melt);

            var profile = new AssayProfile { Name = "Demo assay", ShortName = "Demo", Version = "1.0", ApplicationMode = Mode, PluginKey = host.Plugin.PluginKey, RunProfile = runProfile };
            profile.SampleProfiles.Add(new SampleProfile { Name = "Sample", NumberOfTubes = 1 });
            return profile;
        }

        /// <summary>One assay of the given samples, one tube each from position 1, on a full rotor.</summary>
        public static Worklist CreateWorklist(params string[] sampleIds)
        {
            var assay = new WorklistAssay { AssayProfileName = "Demo assay", AssayProfileVersion = "1.0", ApplicationMode = Mode };
            assay.AssayKit.ExpiryDate = DateTime.Now.AddYears(1);
            for (var i = 0; i < sampleIds.Length; i++)
            {
                var sample = new WorklistSample { SampleId = sampleIds[i], SampleProfileName = "Sample", SampleType = SampleType.Sample };
                var target = new WorklistTarget { TargetProfileName = "Target" };
                target.TubePositions.Add(i + 1);
                sample.WorklistTargets.Add(target);
                assay.WorklistSamples.Add(sample);
            }

            var worklist = new Worklist { Name = "Demo worklist", ApplicationMode = Mode, ReactionVolume = 25, RotorTypeName = RotorTypeName, CreationDate = DateTime.Now };
            worklist.WorklistAssays.Add(assay);
            worklist.WorklistTubes.AddRange(Enumerable.Range(1, 72).Select(position => new WorklistTube { Position = position }));
            return worklist;
        }

        /// <summary>The stored experiment a worklist is run as on the given cycler.</summary>
        public static Experiment CreateExperiment(HostServices host, string serialNumber)
        {
            var experiment = new Experiment { Name = "Demo run", OperatorName = "operator", InstrumentSerialNumber = serialNumber, CreationDate = DateTime.UtcNow };
            host.Experiments.SaveOrUpdate(experiment);
            return experiment;
        }
    }
}
