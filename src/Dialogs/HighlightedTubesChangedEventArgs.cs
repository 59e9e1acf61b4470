/*
 * Carries the list of tubes to highlight from the tube list view model to its view, passed through
 * read-only as given.
 */
using Ident.Infrastructure.TransferObjects;
using System;
using System.Collections.Generic;

namespace Ident.Run.Dialogs
{
	public class HighlightedTubesChangedEventArgs : EventArgs
	{
		private IList<TubeTO> highlightedTubes;

		public HighlightedTubesChangedEventArgs(IList<TubeTO> highlightedTubes)
		{
			this.highlightedTubes = highlightedTubes;
		}

		public IList<TubeTO> HighlightedTubes
		{
			get { return highlightedTubes; }
		}
	}
}
