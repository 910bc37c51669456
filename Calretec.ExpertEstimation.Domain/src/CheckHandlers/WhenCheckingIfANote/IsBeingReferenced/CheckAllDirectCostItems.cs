/*
 * Marks a note as referenced when any item in the project's direct cost schedule lists the note
 * among its linked note ids. On a match it confirms links on the shared check object.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Checks.Notes;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfANote.IsBeingReferenced
{
    [UsedImplicitly]
    public class CheckAllDirectCostItems : CheckHandlerBase, ICarryOutChecks<NoteHasLinksCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CheckAllDirectCostItems(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(NoteHasLinksCheck check)
        {
            var allItems = _directCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values;

            // Only a match changes the check. When nothing links the note, the check is left as it
            // was, so a confirmation already made by the overhead handler for the same check is
            // not undone.
            if (allItems.Any(i => i.LinkedItemNoteIds.Contains(check.NoteId)))
            {
                check.ConfirmHasLinks();
            }
        }
    }
}
