using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// Provides a contract that describes the API for registering a viewmodel as handling <see cref="ItemNote"/> behaviours, such as updating.
    /// </summary>
	public interface ISupportItemNotes : IHaveLockScope, IHandle<ItemNotesSupportedViewModelClientRequest>
    {
        /// <summary>
        /// Maps each selected item id to the ids of the notes linked to it, used when notes are
        /// updated for the selection.
        /// </summary>
        IDictionary<Guid, IEnumerable<Guid>> GetLinkedNoteIdsBySelectedItemId();
    }
}
