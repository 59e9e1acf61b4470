/*
 * Shared state for the run dialogs: one instrument chosen by serial number, its process
 * controller, and which tube positions are highlighted or selected, with events that announce
 * changes to highlighting, tube selection and curve selection.
 */
using System;
using System.Collections.Generic;
using Ident.Infrastructure.Interfaces;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Run.Dialogs
{
    public interface ICyclerEnvironmentController
    {
        #region events

        event EventHandler HighlightedTubesChanged;

        event EventHandler SelectedTubesChanged;

        event EventHandler SelectedCurvesChanged;

        #endregion events

        /// <summary>
        /// Binds the controller to one instrument; several dialog view models in this program take
        /// this controller in their own Initialize.
        /// </summary>
        void Initialize(string instrumentSerialNumber);

        IProcessController ProcessController { get; }

        string InstrumentSerialNumber { get; }

        void SetExperimentComment([LocalizationRequired(false)]string experimentComment);

        /// <summary>
        /// Tube positions are plain integers, so the same values describe highlighted curves and
        /// highlighted tubes.
        /// </summary>
        void SetHighlightCurves(IEnumerable<int> highlightedCurveTubePositions);

        /// <summary>
        /// Takes the positions as any enumerable, so callers can pass a list, an array or a query.
        /// </summary>
        void SetSelectedCurves(IEnumerable<int> tubePositions);

        IEnumerable<int> HighlightedTubes { get; set; }

        IEnumerable<int> SelectedTubes { get; set; }
    }
}
