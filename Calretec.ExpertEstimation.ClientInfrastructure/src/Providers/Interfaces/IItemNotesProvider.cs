/*
 * Builds on IProjectModelDataProvider to expose all ItemNoteModel notes and the notes matching an
 * array of ids.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IItemNotesProvider : IProjectModelDataProvider
    {
        IEnumerable<ItemNoteModel> Notes { get;}
        IEnumerable<ItemNoteModel> GetItemNotesById(Guid[] noteIds);
    }
}
