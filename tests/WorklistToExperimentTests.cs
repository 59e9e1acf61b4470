/*
 * Checks the transformer that turns a worklist into an experiment. A valid worklist fills a new
 * experiment with one assay, its samples and their target tube positions, 72 tubes each carrying a
 * cycling and a melt acquisition, the merged run profile and the worklist's settings. A worklist
 * for another application mode, or one with no assays, is refused and leaves the experiment
 * without assays or tubes.
 */
using System;
using System.Linq;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.Run.Example;
using Ident.Run.Services.RunPerformance;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    public class WorklistToExperimentTests
    {
        [Fact]
        public void TheWorklistBecomesTheExperimentsAssaysSamplesAndTubes()
        {
            using (var test = new TestHost())
            {
                var experiment = new Experiment();
                // The host is neither scanned nor activated here, so no cycler has to be online
                // for the transformation.
                test.Container.Resolve<IWorklistToExperimentTransformer>().TransformWorklistToExperiment(experiment, ExampleHost.CreateWorklist("S-001", "S-002"));

                var assay = Assert.Single(experiment.Assays);
                Assert.Equal(new object[] { "Demo assay", "1.0", "1.0", AssayReleaseStatus.NotReleasable }, new object[] { assay.ProfileName, assay.ProfileVersion, assay.RunOnPluginVersion, assay.ReleaseStatus });
                Assert.Equal(new[] { "S-001", "S-002" }, assay.Samples.Select(sample => sample.SampleId));
                // Sample S-002 keeps tube position 2 from its worklist target.
                Assert.Equal(new[] { 2 }, assay.Samples[1].Targets.Single().TubePositions);
                Assert.Equal(Enumerable.Range(1, 72), experiment.Tubes.Select(tube => tube.Position));
                Assert.All(experiment.Tubes, tube => Assert.Equal(new[] { "Cycling", "Melt" }, tube.Acquisitions.Select(a => a.AcquisitionSetupKey.RunProfileEntryType.ToString())));
                Assert.Equal(3, experiment.MergedRunProfile.RunProfileEntries.Count);
                Assert.Equal(new object[] { "Demo worklist", 25, ExampleHost.RotorTypeName, ExampleHost.Mode }, new object[] { experiment.WorklistName, experiment.ReactionVolume, experiment.RotorTypeName, experiment.ApplicationMode });
            }
        }

        [Fact]
        public void AWorklistOfAnotherModeOrWithoutAssaysIsRefused()
        {
            using (var test = new TestHost())
            {
                var transformer = test.Container.Resolve<IWorklistToExperimentTransformer>();
                var experiment = new Experiment();
                // With a session in the "Diagnostics" mode, the transformer throws a message
                // naming that mode and adds no assays.
                test.Host.Session.StartSession("operator", new ApplicationMode("Diagnostics", "Diagnostics"));
                var wrongMode = Assert.Throws<RalsatraException>(() => transformer.TransformWorklistToExperiment(experiment, ExampleHost.CreateWorklist("S-001")));
                Assert.Contains("Diagnostics", wrongMode.Message);
                Assert.Empty(experiment.Assays);

                // Back in the example mode, a worklist whose assays were cleared throws
                // ArgumentException and adds no tubes.
                test.Host.Session.StartSession("operator", ExampleHost.Mode);
                var empty = ExampleHost.CreateWorklist();
                empty.WorklistAssays.Clear();
                Assert.Throws<ArgumentException>(() => transformer.TransformWorklistToExperiment(experiment, empty));
                Assert.Empty(experiment.Tubes);
            }
        }
    }
}
