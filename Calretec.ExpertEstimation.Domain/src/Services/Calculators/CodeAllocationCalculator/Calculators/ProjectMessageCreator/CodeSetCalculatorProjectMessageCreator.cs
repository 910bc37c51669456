using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator
{
    /// <summary>
    /// Builds the project messages for code set calculations. It adds messages to the calculator
    /// context and returns nothing, so a caller that wants them must read them from the context
    /// afterwards.
    /// </summary>
    public class CodeSetCalculatorProjectMessageCreator : ICodeSetCalculatorProjectMessageCreator, IAmACodeAllocationCalculatorDependency
    {
        #region Dependencies

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IInvalidCodeAllocationHelper _invalidCodeAllocationHelper;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CodeSetCalculatorProjectMessageCreator
        (
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IInvalidCodeAllocationHelper invalidCodeAllocationHelper
        )
        {
            _directCostScheduleRepository     = directCostScheduleRepository;
            _overheadCostScheduleRepository   = overheadCostScheduleRepository;
            _invalidCodeAllocationHelper      = invalidCodeAllocationHelper;
        }

        #endregion Dependencies

        public void CreateProjectMessageForCostMisallocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal amount)
        {
            // A misallocation that rounds to nothing raises no message. This keeps tiny decimal
            // remainders from flooding the message list.
            if (amount.IsApproxZero())
                return;

            // Any schedule type other than Direct falls through to the overhead message. A new
            // cost schedule type would be reported as overhead unless a branch is added here.
            if (itemContext.CostScheduleType == CostScheduleType.DirectCostSchedule)
            {
                // Create a new project message which details a cost misallocation for a direct cost schedule item
                context.AddProjectMessage(new CodeSetMisallocatedDirectScheduleCostProjectMessage
                (
                    context.CodeSet.Name,
                    context.CodeSet.Id,
                    itemContext.ScheduleItemCalculationModel.LineNumber,
                    itemContext.ScheduleItemCalculationModel.Id
                ));
                // Without this return the overhead message would also be added, giving two
                // messages for one item.
                return;
            }

            // Create a new project message which details a cost misallocation for an overhead cost schedule item
            context.AddProjectMessage(new CodeSetMisallocatedOverheadScheduleCostProjectMessage
            (
                context.CodeSet.Name,
                context.CodeSet.Id,
                itemContext.ScheduleItemCalculationModel.LineNumber,
                itemContext.ScheduleItemCalculationModel.Id
            ));
        }

        /// <summary>
        /// The amount is used only for the near-zero check. Its sign does not matter, so the
        /// negative amounts passed for over-allocation still raise a message.
        /// </summary>
        public void CreateProjectMessageForIncomeMisallocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal amount)
        {
            if (amount.IsApproxZero())
                return;

            if (itemContext.CostScheduleType == CostScheduleType.DirectCostSchedule)
            {
                // Create a new project message which details an income misallocation for a direct cost schedule item
                context.AddProjectMessage(new CodeSetMisallocatedDirectScheduleIncomeProjectMessage
                (
                    context.CodeSet.Name,
                    context.CodeSet.Id,
                    itemContext.ScheduleItemCalculationModel.LineNumber,
                    itemContext.ScheduleItemCalculationModel.Id
                ));
                return;
            }

            // Create a new project message which details an income misallocation for an overhead cost schedule item
            context.AddProjectMessage(new CodeSetMisallocatedOverheadScheduleIncomeProjectMessage
            (
                context.CodeSet.Name,
                context.CodeSet.Id,
                itemContext.ScheduleItemCalculationModel.LineNumber,
                itemContext.ScheduleItemCalculationModel.Id
            ));
        }

        /// <summary>
        /// Reports items whose allocations to this code set the helper marks as invalid. These
        /// allocations take no part in the calculation, so each one gets a non-contributing message
        /// instead.
        /// </summary>
        public void GenerateMessagesForIgnoredDirectCostScheduleAllocations(ICodeSetResourceUsageCalculatorContext context)
        {
            // Read in the project's current version of the direct cost schedule
            var directCostSchedule = _directCostScheduleRepository.GetForRead(context.ProjectId);

            // Retrieve the list of direct cost schedule items which have been allocated to codes from the specified code set
            var invalidScheduleAllocations = _invalidCodeAllocationHelper.GetInvalidScheduleAllocations(context, directCostSchedule.ItemsById.Values.ToArray());

            // Return if there are no schedule item allocations which have been allocated to codes from the specified code set
            if (invalidScheduleAllocations.None())
                return;

            // Create the dictionary of line numbers for direct cost schedule item identifiers
            var directCostLineNumbersById = directCostSchedule.ItemsById.Values.ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);

            // Create a list of project messages for each invalid item allocation

            var projectMessages = invalidScheduleAllocations
                .Select(itemId => (ProjectMessage)new CodeSetNonContributingDirectScheduleItemAllocationProjectMessage
                    (
                        context.CodeSet.Id,
                        itemId,
                        directCostLineNumbersById.GetValueOrDefault(itemId)
                    )
                )
                .ToList();

            // Add the new project messages to the context
            context.AddProjectMessages(projectMessages);
        }

        /// <summary>
        /// This is the overhead counterpart of the direct method. The schedule is loaded fresh from
        /// the repository on each call, not taken from the context.
        /// </summary>
        public void GenerateMessagesForIgnoredOverheadCostScheduleAllocations(ICodeSetResourceUsageCalculatorContext context)
        {
            // Read in the project's current version of the overhead cost schedule
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(context.ProjectId);

            // Retrieve the list of overhead cost schedule items which have been allocated to codes from the specified code set
            var invalidScheduleAllocations = _invalidCodeAllocationHelper.GetInvalidScheduleAllocations(context, overheadCostSchedule.ItemsById.Values.ToArray());

            // Return if there are no schedule item allocations which have been allocated to codes from the specified code set
            if (invalidScheduleAllocations.None())
                return;

            // Create the dictionary of line numbers for overhead cost schedule item identifiers
            var overheadCostLineNumbersById = overheadCostSchedule.ItemsById.Values.ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);

            // Create a list of project messages for each invalid item allocation
            var projectMessages = invalidScheduleAllocations
                .Select(itemId => (ProjectMessage)new CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage
                (
                    context.CodeSet.Id,
                    itemId,
                    overheadCostLineNumbersById.GetValueOrDefault(itemId)
                ))
                .ToList();

            // Add the new project messages to the context
            context.AddProjectMessages(projectMessages);
        }
        
        /// <summary>
        /// Tied to the project rather than to a code set or item, because the failure may not
        /// belong to any single item.
        /// </summary>
        public void GenerateCodeAllocationCalculationExceptionMessage(ICodeSetResourceUsageCalculatorContext context, string exceptionMessage)
        {
            // The message text is passed through as given. This method adds nothing to it and does
            // not log it.
            context.AddProjectMessage(new CodeAllocationCalculationExceptionProjectMessage(exceptionMessage, context.ProjectId));
        }
    }
}
