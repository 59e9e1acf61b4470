/*
 * Keeps the tube selection and highlight state for one instrument, identified by the serial number
 * passed to Initialize, and gets that instrument's process controller through the injected
 * dispatcher. Initialize must run before ProcessController is read, or that getter throws.
 * Selected and highlighted tube positions live in two lists. Each setter clears and refills its
 * list, then raises a matching change event synchronously to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Ident.Infrastructure.Interfaces;
using Ralsatra.ApplicationFramework.Foundation.Extensions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ident.Run.Resources;

namespace Ident.Run.Dialogs
{
    public class CyclerEnvironmentController : ServiceBase, ICyclerEnvironmentController
    {
        /// <summary>
        /// Both lists are created once in the constructor and afterwards only cleared and refilled,
        /// so callers reading SelectedTubes or HighlightedTubes hold the live list and see later
        /// changes.
        /// </summary>
        private readonly List<int> _selectedTubes;
        private readonly List<int> _highlightedTubes;
        private readonly IProcessDispatcher mProcessDispatcher;
        private bool mInitialized;
        private string mInstrumentSerialNumber;

        public CyclerEnvironmentController(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IProcessDispatcher processDispatcher) : 
            base(eventAggregator, logger)
        {
            _selectedTubes = new List<int>();
            _highlightedTubes = new List<int>();
            mProcessDispatcher = processDispatcher;
        }

        public void Initialize(string instrumentSerialNumber)
        {
            mInitialized = true;
            InstrumentSerialNumber = instrumentSerialNumber;
        }

        public IProcessController ProcessController
        {
            get
            {
                // Reading before Initialize throws, and the controller is looked up again by
                // serial on every access rather than cached.
                if(!mInitialized)
                {
                    throw new InvalidOperationException(ErrorMessages.CyclerEnvironmentController_NotInitializedException); 
                }
                return mProcessDispatcher.GetProcessController(InstrumentSerialNumber);
            }
        }

        public string InstrumentSerialNumber
        {
            get { return mInstrumentSerialNumber; }
            private set
            {
                mInstrumentSerialNumber = value;
            }
        }

        public void SetExperimentComment(string experimentComment)
        {
            // Unlike ProcessController, this path does not check initialization, and if the
            // dispatcher returns null for the serial, the comment is dropped without error.
            var processController = mProcessDispatcher.GetProcessController(InstrumentSerialNumber);
            if(processController == null)
                return;
            
            processController.SetExperimentComment(experimentComment);
        }

        public void SetSelectedCurves(IEnumerable<int> tubePositions)
        {
            // Positions are stored as given, duplicates included, so [3, 3, 5] stays three
            // entries. Because Clear runs first, a null argument empties the list before AddRange
            // throws, and no event is raised.
            _selectedTubes.Clear();
            _selectedTubes.AddRange(tubePositions);
            OnSelectedCurvesChanged();
        }

        public void SetHighlightCurves(IEnumerable<int> highlightedCurveTubePositions)
        {
            _highlightedTubes.Clear();
            _highlightedTubes.AddRange(highlightedCurveTubePositions);
            OnHighlightTubesChanged();
        }

        public IEnumerable<int> HighlightedTubes
        {
            get { return _highlightedTubes ?? Enumerable.Empty<int>(); }

            set
            {
                _highlightedTubes.Clear();
                _highlightedTubes.AddRange(value);
                OnHighlightTubesChanged();
            }
        }
        public IEnumerable<int> SelectedTubes
        {
            get { return _selectedTubes; }
            set
            {
                _selectedTubes.Clear();
                _selectedTubes.AddRange(value);
                // This setter raises SelectedTubesChanged, whereas SetSelectedCurves changes the
                // same list but raises SelectedCurvesChanged, so a subscriber to only one event
                // misses updates made through the other path.
                OnSelectedTubesChanged();
            }
        }

        public event EventHandler SelectedTubesChanged;

        public event EventHandler SelectedCurvesChanged;

        private void OnSelectedTubesChanged()
        {
            if (SelectedTubesChanged != null)
            {
                SelectedTubesChanged(this, EventArgs.Empty);
            }
        }

        private void OnSelectedCurvesChanged()
        {
            if (SelectedCurvesChanged != null)
            {
                SelectedCurvesChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler HighlightedTubesChanged;
        
        private void OnHighlightTubesChanged()
        {
            if (HighlightedTubesChanged != null)
            {
                HighlightedTubesChanged(this, EventArgs.Empty);
            }
        }
    }
}
