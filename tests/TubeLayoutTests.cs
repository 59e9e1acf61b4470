/*
 * Checks the tube layout that GetTubes returns for a started run on the 72-position rotor: samples
 * take their positions, a two-tube sample profile fills a second tube, and a strip-tube assay
 * starts after an empty position. The second test covers the errors for a strip-tube assay placed
 * too close and for more samples than worklist tubes. Each case builds a worklist, starts it,
 * inspects GetTubes and then cancels the run.
 */
using System.Linq;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Run.Example;
using Ident.Run.Resources;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;

namespace Ident.Run.Tests
{
    /// <summary>The tube layout a started run shows (GetTubes).</summary>
    public class TubeLayoutTests
    {
        /// <summary>The worklist's second assay, of one sample at the given position.</summary>
        private static WorklistAssay SecondAssay(int position)
        {
            // Takes the single assay of a one-sample worklist, marks it strip-tube and moves its
            // sample's first tube to the given position.
            var assay = ExampleHost.CreateWorklist("S-003").WorklistAssays[0];
            assay.HasStripTubePattern = true;
            assay.WorklistSamples[0].WorklistTargets[0].TubePositions[0] = position;
            return assay;
        }

        [Fact]
        public void SamplesTakeTheirPositionsAndAStripTubeAssayStartsAfterPaddingOnThe72WellRotor()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                // A second sample profile with two tubes lets S-002 take position 3 as well as 2.
                test.Host.AssayProfiles.All.Single().SampleProfiles.Add(new SampleProfile { Name = "Duplicate", NumberOfTubes = 2 });
                var worklist = ExampleHost.CreateWorklist("S-001", "S-002");
                var duplicate = worklist.WorklistAssays[0].WorklistSamples[1];
                duplicate.SampleProfileName = "Duplicate";
                duplicate.WorklistTargets[0].TubePositions.Add(3);
                // With the strip-tube assay at 5, position 4 stays empty: it has no sample and the
                // empty-tube label, and only positions 1, 2, 3 and 5 are selected.
                worklist.WorklistAssays.Add(SecondAssay(5));
                var controller = test.StartedRun(worklist);

                var tubes = controller.GetTubes().ToList();
                Assert.Equal(Enumerable.Range(1, 72), tubes.Select(tube => tube.TubePosition));
                Assert.Equal(new[] { "S-001", "S-002", "S-002", null, "S-003", null }, tubes.Take(6).Select(tube => tube.SampleId));
                Assert.Equal(Labels.lbl_TubeListView_TubeEmpty, tubes[3].SampleType);
                Assert.Equal(new[] { 1, 2, 3, 5 }, tubes.Where(tube => tube.IsSelected).Select(tube => tube.TubePosition));
                test.Cancel(controller);
            }
        }

        [Fact]
        public void SamplesOutOfTheirRangeOrBeyondTheTubesAreRefused()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                var worklist = ExampleHost.CreateWorklist("S-001", "S-002");
                // Here the strip-tube assay sits at 4, right after the first assay's tubes at 1
                // and 2, and GetTubes throws SampleTubesNotInRange, whereas position 5 with a tube
                // at 3 is accepted above.
                worklist.WorklistAssays.Add(SecondAssay(4));
                var controller = test.StartedRun(worklist);
                var outOfRange = Assert.Throws<RalsatraException>(() => controller.GetTubes());
                Assert.Same(ErrorMessages.MessageKeys.ProcessController_SampleTubesNotInRange, ((RalsatraMessage)outOfRange.MessageWrapper).MessageKey);
                test.Cancel(controller);
                // ReleaseCycler frees the instrument; without it the next StartRun would be
                // refused as already in use.
                controller.ReleaseCycler();

                worklist = ExampleHost.CreateWorklist("S-001", "S-002", "S-003");
                // Removing 70 tubes from index 2 on keeps only the first two worklist tubes for
                // three samples, so GetTubes throws SampleTubesExceedsCapacity.
                worklist.WorklistTubes.RemoveRange(2, 70);
                controller = test.StartedRun(worklist);
                var beyond = Assert.Throws<RalsatraException>(() => controller.GetTubes());
                Assert.Same(ErrorMessages.MessageKeys.ProcessController_SampleTubesExceedsCapacity, ((RalsatraMessage)beyond.MessageWrapper).MessageKey);
                test.Cancel(controller);
            }
        }
    }
}
