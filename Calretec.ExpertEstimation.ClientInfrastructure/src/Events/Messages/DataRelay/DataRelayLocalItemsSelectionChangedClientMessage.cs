/*
 * Message describing the current local item selection: the selected ids, a set of assigned source
 * item ids and a flag for whether the selection holds valid items. All three come from the
 * constructor, and only the selected-id array can be replaced afterwards.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class DataRelayLocalItemsSelectionChangedClientMessage : ClientMessageBase
    {
        public Guid[] SelectedLocalItemIds { get; set; }

        public ISet<Guid> AssignedSourceItemIds { get; }

        public bool HasValidSelectedItems { get; }

        public DataRelayLocalItemsSelectionChangedClientMessage(
            Guid[] selectedItemIds,
            ISet<Guid> assignedSourceItemIds,
            bool hasValidSelectedItems)
        {
            SelectedLocalItemIds = selectedItemIds;
            AssignedSourceItemIds = assignedSourceItemIds;
            HasValidSelectedItems = hasValidSelectedItems;
        }
    }
}
