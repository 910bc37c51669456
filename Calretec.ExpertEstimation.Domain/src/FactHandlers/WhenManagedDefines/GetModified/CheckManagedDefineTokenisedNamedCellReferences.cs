using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Base_CheckManagedDefineTokenisedNameCellReferencesBase = Calretec.ExpertEstimation.Domain.FactHandlers.Base.CheckManagedDefineTokenisedNameCellReferencesBase;
using IUnitOfWork = Calretec.ExpertEstimation.Domain.Interfaces.IUnitOfWork;
using ITokenisedNameCellResolutionService = Calretec.ExpertEstimation.Services.ITokenisedNameCellResolutionService;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenManagedDefines.GetModified
{
    /// <summary>
    /// This fact handler checks for any changes to the managed defines that might affect the named cell resolution, and
    /// forces a check on all the costs/budgeting items that may be affected.
    /// </summary>
    public class CheckManagedDefineTokenisedNamedCellReferences: Base_CheckManagedDefineTokenisedNameCellReferencesBase,
        IHandle<ManagedDefinesUpdated>,
        IHandleFacts
    {
        /// <summary>
        /// Ensures the reference check runs at most once per schedule type per instance, however
        /// many updates arrive.
        /// </summary>
        private readonly HashSet<ScheduledCalculationType> _queuedTypes = new HashSet<ScheduledCalculationType>();
        
        public CheckManagedDefineTokenisedNamedCellReferences(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ITokenisedNameCellResolutionService namedCellResolutionService,
            IProjectAttachmentRepository projectAttachmentRepository
        ) : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        { }

        public void Handle(ManagedDefinesUpdated fact)
        {
            // Later updates of a schedule type already checked are ignored; an update of the other
            // schedule type is still checked.
            if (_queuedTypes.Contains(fact.CalculationType)) return;
            // Only direct or overhead cost schedule updates can affect named cell references.
            // Other calculation types are not recorded, so a later qualifying fact still triggers
            // the check.
            if (fact.CalculationType != ScheduledCalculationType.DirectCostSchedule &&
                fact.CalculationType != ScheduledCalculationType.OverheadCostSchedule)
                return;


            // The type is recorded before the check runs. If the check throws, this instance does
            // not retry it.
            _queuedTypes.Add(fact.CalculationType);
            
            // Exactly one of these is true, because the calculation type has already been limited
            // to the two accepted values.
            var updateDirectCost = fact.CalculationType == ScheduledCalculationType.DirectCostSchedule;
            var updateOverheadCost = fact.CalculationType == ScheduledCalculationType.OverheadCostSchedule;
            
            CheckAllTokenisedNamedCellReferences(fact.ProjectId, updateDirectCost, updateOverheadCost);
        }
    }
}
