/*
 * Scoped request answered with the inputs for pasting into a grid: all items, focused item index,
 * focused column field name, sort info and fields available for paste.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetPasteBuilderPrerequisitesClientRequest<TItem> : ScopedClientRequestBase
    {
        public GetPasteBuilderPrerequisitesClientRequest(Guid scopeId) : base(scopeId)
        {
            // Handling is optional and StopsOnceHandled is off; unanswered, FocusedItemIndex is 0
            // and the other answers stay null.
            MustBeHandled = false;
            StopsOnceHandled = false;
        }

        public IEnumerable<TItem> AllItems { get; set; }

        public int FocusedItemIndex { get; set; }

        public string FocusedColumnFieldName { get; set; }

        public GridSortInfo SortInfo { get; set; }

        public IEnumerable<string> AvailableFieldsForPaste { get; set; }
    }
}
