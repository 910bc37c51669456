using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.ItemNotes;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Provides functions for querying the item notes ids and titles.
    /// </summary>
    /// <remarks>
    /// This interface has been created to accommodate switching between using internal project DB
    /// or the DataRelay API.
    /// Implementers should record an 'Orphan' if an entity that is linked to an item note is not
    /// found in the relevant Item Notes Array.
    /// </remarks>
    public interface IItemNotesQueryDomainService
    {
        /// <summary>
        /// Returns all item notes of the project; a linked entity whose note is missing from this
        /// set is to be recorded as an orphan.
        /// </summary>
        IEnumerable<ItemNoteDto> GetAllItemNotes(Guid projectId);
    }
}
