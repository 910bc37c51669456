/*
 * Blocks export to Jobpac when any schedule item description, after trimming, is longer than 2000
 * characters. Check loads both the direct and the overhead cost schedules of the project and
 * merges their items into one sequence of ICostScheduleItem. It then normalises each description
 * and adds one message if any exceeds the limit.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    /// <summary>
    /// Ensures that schedule item descriptions are not too long.
    /// </summary>
    public class CheckScheduleItemDescriptionsAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
        private const int MaxLength = 2000;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckScheduleItemDescriptionsAreNotTooLong(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Ensures that schedule item descriptions are not too long.
        /// </summary>
        public void Check(CanExportToJobpacCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // OfType gives the direct items the interface type, so Union can merge them with the
            // overhead items. Union also drops items that compare equal under default equality.
            var distinctScheduleItemDescriptions = directCostSchedule.ItemsById.Values
                .OfType<ICostScheduleItem>()
                .Union<ICostScheduleItem>(overheadCostSchedule.ItemsById.Values)
                .Select(csi => (csi.Description ?? "").Trim())
                .Distinct();

            // Any stops at the first description that is too long.
            if (distinctScheduleItemDescriptions.Any(d => d.Length > MaxLength))
            {
                check.Messages.Add(
                    $"Schedule item descriptions must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
