/*
 * Exercises the cycler environment controller and the view models that read a run through it. The
 * controller's selection setters raise their events even before Initialize, while its
 * ProcessController is readable only after Initialize. The tube list and summary view models must
 * be given an initialized controller before Prepare places them in a region; both refuse Prepare
 * otherwise. Tests with a run start it through TestHost and cancel it before the host is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.TransferObjects;
using Ident.Run.Dialogs;
using Ident.Run.Example;
using Ident.Run.Resources;
using Microsoft.Practices.Composite.Regions;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;
using Unity;
using Xunit;

namespace Ident.Run.Tests
{
    /// <summary>The screens' logic that runs without WPF: the cycler environment controller, the tube list and the summary.</summary>
    public class ScreenTests
    {
        private static ICyclerEnvironmentController EnvironmentController(TestHost test)
        {
            var controller = test.Container.Resolve<ICyclerEnvironmentController>();
            // Ties the controller to the simulated cycler's serial number, which the view models
            // need before they can be prepared.
            controller.Initialize(TestHost.SerialNumber);
            return controller;
        }

        [Fact]
        public void TheCyclerEnvironmentControllerAnnouncesSelectionAndHighlightOnceInitialised()
        {
            using (var test = new TestHost())
            {
                var controller = test.Container.Resolve<ICyclerEnvironmentController>();
                // Before Initialize, reading ProcessController throws InvalidOperationException;
                // after Initialize with no run started it is null.
                Assert.Throws<InvalidOperationException>(() => controller.ProcessController);
                var raised = new List<string>();
                controller.SelectedTubesChanged += (sender, args) => raised.Add("tubes");
                controller.SelectedCurvesChanged += (sender, args) => raised.Add("curves");
                controller.HighlightedTubesChanged += (sender, args) => raised.Add("highlight");

                controller.SelectedTubes = new[] { 1, 2 };
                controller.SetSelectedCurves(new[] { 3 });
                controller.SetHighlightCurves(new[] { 4 });
                Assert.Equal(new[] { "tubes", "curves", "highlight" }, raised);
                // Curves and tubes share one selection: SetSelectedCurves replaces SelectedTubes,
                // {1, 2} becoming {3}, and SetHighlightCurves sets HighlightedTubes, each raising
                // its own event in call order.
                Assert.Equal(new[] { 3 }, controller.SelectedTubes);
                Assert.Equal(new[] { 4 }, controller.HighlightedTubes);

                controller.Initialize(TestHost.SerialNumber);
                Assert.Null(controller.ProcessController);
            }
        }

        [Fact]
        public void TheTubeListShowsTheRunsTubesAndSharesTheSelection()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                var run = test.StartedRun(ExampleHost.CreateWorklist("S-001", "S-002", "S-003"));
                var controller = EnvironmentController(test);
                var tubeList = (TubeListViewModel)test.Container.Resolve<ITubeListViewModel>();
                var regions = new RegionManager();
                // Initialize(null) and Prepare before any Initialize both throw RalsatraException.
                Assert.Throws<RalsatraException>(() => tubeList.Initialize(null));
                Assert.Throws<RalsatraException>(() => tubeList.Prepare(regions, RegionNames.ExperimentTubesListRegion));

                tubeList.Initialize(controller);
                tubeList.Prepare(regions, RegionNames.ExperimentTubesListRegion);
                Assert.Contains(tubeList, regions[RegionNames.ExperimentTubesListRegion].Views);
                // All 72 rotor positions become rows, and tubes 1 to 3, holding the three samples,
                // start selected.
                Assert.Equal(72, tubeList.TubeListRows.Count);
                Assert.Equal(new[] { 1, 2, 3 }, controller.SelectedTubes);

                // Toggling the range from row index 1 back to row index 0 deselects tubes 2 and 1,
                // leaving {3}, even with the range given in reverse.
                tubeList.ToggleSelectingRange(tubeList.TubeListRows[1], tubeList.TubeListRows[0]);
                Assert.Equal(new[] { 3 }, controller.SelectedTubes);
                var highlighted = new List<TubeTO>();
                tubeList.HighlightedTubesChanged += (sender, args) => highlighted.AddRange(args.HighlightedTubes);
                // Highlighting curve 2 on the controller reaches the tube list's own event as the
                // tube of sample S-002.
                controller.SetHighlightCurves(new[] { 2 });
                Assert.Equal("S-002", highlighted.Single().SampleId);

                // Dispose clears the rows and removes the view from the region it was prepared
                // into.
                tubeList.Dispose();
                Assert.Empty(tubeList.TubeListRows);
                Assert.DoesNotContain(tubeList, regions[RegionNames.ExperimentTubesListRegion].Views);
                test.Cancel(run);
            }
        }

        [Fact]
        public void TheExperimentSummaryShowsTheRunAndEditsItsCommentWithPermission()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                // The plug-in's assessment message shows up in the summary as its localized text.
                test.Host.Plugin.AssessmentMessages.Add(new RalsatraMessage(Messages.MessageKeys.ExperimentSummary_RunWithoutStandard_msg));
                var run = test.StartedRun(ExampleHost.CreateWorklist("S-001"));
                var summary = (ExperimentSummaryViewModel)test.Container.Resolve<IExperimentSummaryViewModel>();
                Assert.Throws<RalsatraException>(() => summary.Prepare(new RegionManager(), RegionNames.ExperimentSummaryContainerRegion));

                summary.Initialize(EnvironmentController(test));
                summary.Prepare(new RegionManager(), RegionNames.ExperimentSummaryContainerRegion);
                Assert.Equal(new object[] { "Demo run", "Cycler 1", "Demo assay" }, new object[] { summary.ExperimentSummary.ExperimentName, summary.ExperimentSummary.InstrumentName, summary.ExperimentSummary.ExperimentAssays.Single().ProfileName });
                Assert.Contains(Messages.ExperimentSummary_RunWithoutStandard_msg, summary.ReusableDataAssessmentMessages);
                // Without the KeyRunCommentView permission CanEditComment is false; granting it to
                // the session user and marking the process running makes it true.
                Assert.False(summary.CanEditComment);

                test.Host.Session.FindUser("operator").Permissions.Add(Ident.Infrastructure.Interfaces.Security.KeyRunCommentView);
                summary.IsProcessRunning = true;
                Assert.True(summary.CanEditComment);
                // Setting Comment writes through to the process controller's experiment comment.
                summary.Comment = "Checked by operator";
                Assert.Equal("Checked by operator", run.GetExperimentComment);
                test.Cancel(run);
            }
        }
    }
}
