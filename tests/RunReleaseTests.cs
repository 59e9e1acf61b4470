/*
 * Checks run release when the settings require the user to release a run. After a canceled run has
 * been analysed it awaits release, and the first release stores the comment, the release status
 * and the user, with an audit entry that needs notification. A second call changes the
 * controller's comment but leaves the stored release status as it was, and its audit entry needs
 * no notification.
 */
using System.Linq;
using Ident.ObjectModel.DataTypes;
using Ident.Run.Example;
using Ident.Run.Resources;
using Ident.Run.Services.PatientDatabaseService.Events;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;

namespace Ident.Run.Tests
{
    public class RunReleaseTests
    {
        [Fact]
        public void AReleaseByTheUserStoresTheCommentTheReleaseAndANotifiedAuditEntry()
        {
            using (var test = new TestHost().Scan().Activate())
            {
                // Set before the run starts so that the analysed run ends as AwaitingRelease
                // instead of being released on its own.
                test.Host.Settings.FinishRunSystemSettings.UserMustReleaseRun = true;
                var analysed = test.Record<UpdateAnalysisFinishedStatusEvent, UpdateAnalysisFinishedStatusArgs>();
                var run = test.StartedRun(ExampleHost.CreateWorklist("S-001"));
                test.Cancel(run);
                TestHost.WaitFor(analysed);
                var stored = test.Host.Experiments.GetByName("Demo run");
                Assert.Equal(RunReleaseStatus.AwaitingRelease, stored.RunRelease.RunReleaseStatus);

                run.UpdateStoredExperimentCommentAndStatus("Reviewed", RunReleaseStatus.ManuallyCommittedWithSignature);
                stored = test.Host.Experiments.GetByName("Demo run");
                // The release records the user "operator" and keeps the experiment Aborted from
                // the cancel.
                Assert.Equal(new object[] { "Reviewed", ExperimentStatus.Aborted, RunReleaseStatus.ManuallyCommittedWithSignature, "operator" }, new object[] { stored.Comment, stored.ExperimentStatus, stored.RunRelease.RunReleaseStatus, stored.RunRelease.UserId });
                var audit = test.Host.AuditTrail.Entries.Last();
                Assert.Same(LogMessages.MessageKeys.ProcessController_ExperimentRunReleased_adt, ((RalsatraMessage)audit.Message).MessageKey);
                Assert.True(audit.IsNotificationRequired);

                run.UpdateStoredExperimentCommentAndStatus("Reviewed again", RunReleaseStatus.Released);
                Assert.Equal("Reviewed again", run.GetExperimentComment);
                // The stored status stays ManuallyCommittedWithSignature, so the later Released
                // request does not overwrite a release already stored.
                Assert.Equal(RunReleaseStatus.ManuallyCommittedWithSignature, test.Host.Experiments.GetByName("Demo run").RunRelease.RunReleaseStatus);
                Assert.False(test.Host.AuditTrail.Entries.Last().IsNotificationRequired);
            }
        }
    }
}
