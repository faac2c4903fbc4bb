using System;
using System.Collections.Generic;
using Galtarix.VRS.UI.Common.DocumentManager;

namespace Galtarix.VRS.UI.Common.JobBaseManager.Events
{
    /// <summary>The document's pages changed (added, deleted or renumbered): all its pages now.</summary>
    public class PagesListChangedEventArgs : EventArgs
    {
        public PagesListChangedEventArgs(IList<PageBase> pages)
        {
            Pages = pages;
        }

        public IList<PageBase> Pages { get; private set; }
    }

    /// <summary>The current page changed: its number (1-based), -1 when there is none.</summary>
    public class CurrentPageChangedEventArgs : EventArgs
    {
        public CurrentPageChangedEventArgs(int currentPageNumber)
        {
            CurrentPageNumber = currentPageNumber;
        }

        public int CurrentPageNumber { get; private set; }
    }

    /// <summary>Pages were selected: all the selected pages now.</summary>
    public class PagesSelectedEventArgs : EventArgs
    {
        public PagesSelectedEventArgs(IList<PageBase> pages)
        {
            Pages = pages;
        }

        public IList<PageBase> Pages { get; private set; }
    }

    /// <summary>Pages were unselected: the pages that lost their selection.</summary>
    public class PagesUnselectedEventArgs : EventArgs
    {
        public PagesUnselectedEventArgs(IList<PageBase> pages)
        {
            Pages = pages;
        }

        public IList<PageBase> Pages { get; private set; }
    }
}
