/*
 * Adapts a cycling engine to the experiment model: it builds a run structure from a run profile,
 * registers tube positions per channel or for melt, performs auto gain when needed, and reads
 * curve values per step.
 */
using System.Collections.Generic;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.Profiles.Assay.Run;
using RotorGene.RGQDeviceController.Engine;

namespace Ident.Run.Services.RunPerformance
{
    public interface IDeviceAdapter
    {
        /// <summary>
        /// Receives the engine that the other methods work against.
        /// </summary>
        void Initialize(ICyclingEngine cyclingEngine);

        IRunStructure CreateRunStructureFromRunProfile();

        IList<CurveValueTO> GetCurveDataPerStep(int numberOfTubes, IRunStep subStep);

        void InitRunStructure(RunProfile dataModelProfile);

        /// <summary>
        /// Each channel name maps to the list of tube positions read on that channel.
        /// </summary>
        void AddTubePositionsPerChannel(IDictionary<string, List<int>> allTubePositionsPerChannel);

        void AddTubePositionsForMelt(int numberOfTubes);

        void PerformAutoGainIfNecessary(IArbitraryCycle arbitraryCycle);
    }
}
