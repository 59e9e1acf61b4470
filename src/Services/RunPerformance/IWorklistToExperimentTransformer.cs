/*
 * Transforms a worklist into the given experiment; the method returns nothing, so its result lands
 * in that experiment.
 */
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Worklists;

namespace Ident.Run.Services.RunPerformance
{
    public interface IWorklistToExperimentTransformer
    {
        void TransformWorklistToExperiment(Experiment experiment, Worklist worklist);
    }
}
