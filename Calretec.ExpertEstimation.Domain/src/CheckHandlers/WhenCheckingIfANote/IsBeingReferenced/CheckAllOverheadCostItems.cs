/*
 * Does the same search for note references over the overhead cost schedule instead of the direct
 * one. It reads every overhead item of the project and confirms links on the check when one item
 * holds the note id.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Checks.Notes;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfANote.IsBeingReferenced
{
    [UsedImplicitly]
    public class CheckAllOverheadCostItems : CheckHandlerBase, ICarryOutChecks<NoteHasLinksCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckAllOverheadCostItems(IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(NoteHasLinksCheck check)
        {
            var allItems = _overheadCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values;

            // Any stops at the first linking item. With no match the check is not touched, so a
            // link that was already confirmed from the direct cost items still stands.
            if (allItems.Any(i => i.LinkedItemNoteIds.Contains(check.NoteId)))
            {
                check.ConfirmHasLinks();
            }
        }
    }
}
