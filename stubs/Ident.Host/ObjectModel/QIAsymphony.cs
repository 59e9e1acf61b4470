// Stand-in for the host's QIAsymphony entities: the sample preparation and assay setup records a
// worklist imports from the QIAsymphony instruments, and their copies kept with an experiment.
using System;
using System.Collections.Generic;
using Ident.ObjectModel.Experiments.QIAsymphony.FourthLevel;
using Ident.ObjectModel.Experiments.QIAsymphony.ThirdLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

namespace Ident.ObjectModel.Experiments.QIAsymphony.SecondLevel
{
    public class ExperimentSamplePreparationTrack
    {
        public string SPDeviceSerial { get; set; }

        public string TimeZone { get; set; }

        public List<SPBatchExperiment> SPBatches { get; } = new List<SPBatchExperiment>();
    }
}

namespace Ident.ObjectModel.Experiments.QIAsymphony.ThirdLevel
{
    public class SPBatchExperiment
    {
        public string BatchId { get; set; }

        public DateTime StartBatchTime { get; set; }

        public DateTime EndBatchTime { get; set; }

        public string UserNameOrdered { get; set; }

        public string UserNameStarted { get; set; }

        public string SPRunMode { get; set; }

        public IRalsatraObservableList<MessageExperiment> Messages { get; } = new RalsatraObservableList<MessageExperiment>();

        public List<KitInformationExperiment> KitInformation { get; } = new List<KitInformationExperiment>();
    }

    public class SPLoadedKitExperiment
    {
        public string ProductName { get; set; }

        public string MaterialNumber { get; set; }

        public string LotNumber { get; set; }

        public DateTime ExpiryDate { get; set; }

        public string KitRef { get; set; }

        public string KitBarcode { get; set; }
    }
}

namespace Ident.ObjectModel.Experiments.QIAsymphony.FourthLevel
{
    public class KitInformationExperiment
    {
        public string Name { get; set; }

        public string IdentNo { get; set; }

        public string LotNumber { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string Homogeneity { get; set; }
    }

    public class MessageExperiment
    {
        public string MessageId { get; set; }

        public string MessageText { get; set; }

        public string CommandName { get; set; }

        public DateTime Timestamp { get; set; }
    }

    public class StateHistoryItemExperiment
    {
        public string Reason { get; set; }

        public string ReasonCode { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.ThirdLevel
{
    public class SamplePrepBatch
    {
        public string BatchId { get; set; }

        public DateTime StartBatchTime { get; set; }

        public DateTime EndBatchTime { get; set; }

        public string UserNameOrdered { get; set; }

        public string UserNameStarted { get; set; }

        public string SPRunMode { get; set; }

        public IRalsatraObservableList<QIAsymphonyMessage> Messages { get; } = new RalsatraObservableList<QIAsymphonyMessage>();

        public List<QIAsymphonyKitInformation> KitInformation { get; } = new List<QIAsymphonyKitInformation>();
    }

    public class SamplePrepLoadedKit
    {
        public string ProductName { get; set; }

        public string MaterialNumber { get; set; }

        public string LotNumber { get; set; }

        public DateTime ExpiryDate { get; set; }

        public string KitRef { get; set; }

        public string KitBarcode { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.QIAsymphony.FourthLevel
{
    public class QIAsymphonyKitInformation
    {
        public string Name { get; set; }

        public string IdentNo { get; set; }

        public string LotNumber { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string Homogeneity { get; set; }
    }

    public class QIAsymphonyMessage
    {
        public string MessageId { get; set; }

        public string MessageText { get; set; }

        public string CommandName { get; set; }

        public DateTime Timestamp { get; set; }
    }

    public class QIAsymphonyStateHistoryItem
    {
        public string Reason { get; set; }

        public string ReasonCode { get; set; }
    }
}
