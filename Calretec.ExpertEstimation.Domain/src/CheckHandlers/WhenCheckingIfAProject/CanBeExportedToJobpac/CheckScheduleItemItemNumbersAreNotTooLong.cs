/*
 * Blocks export to Jobpac when any schedule item number, after trimming, is longer than 12
 * characters. Check loads the project's direct and overhead cost schedules and merges their items
 * as ICostScheduleItem. It then normalises each item number and adds a single message if any one
 * is over the limit.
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
    /// Ensures that schedule item numbers are not too long.
    /// </summary>
    public class CheckScheduleItemItemNumbersAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
        /// <summary>
        /// The maximum length of schedule item numbers.
        /// </summary>
        private const int MaxLength = 12;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckScheduleItemItemNumbersAreNotTooLong(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Ensures that schedule item numbers are not too long.
        /// </summary>
        public void Check(CanExportToJobpacCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // OfType gives the direct items the interface type so Union can merge the two
            // schedules. Distinct only collapses repeated numbers and does not change whether the
            // limit is exceeded.
            var distinctScheduleItemNumbers = directCostSchedule.ItemsById.Values
                .OfType<ICostScheduleItem>()
                .Union<ICostScheduleItem>(overheadCostSchedule.ItemsById.Values)
                .Select(csi => (csi.ItemNumber ?? "").Trim())
                .Distinct();

            if (distinctScheduleItemNumbers.Any(u => u.Length > MaxLength))
            {
                check.Messages.Add($"Schedule item numbers must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
