/*
 * Rebuilds the project warnings raised when a code set's escalation is assigned to a misallocation
 * code, each time cash flow scenario options change. The handler reads the project's scenarios and
 * code sets for read only and clears every earlier warning of this kind first. If there is an
 * active scenario with escalation enabled, it checks each code set escalation option. One warning
 * is built for each option that assigns escalation to a specific code that exists and is a
 * misallocation code. The new warnings are then merged into the cash flow options message set,
 * which is replaced as a whole.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.UpdatesOptions
{
    public class CheckForMisallocationAssignedEscalationValue : EventHandlerBase, IHandle<CashFlowScenarioOptionsChanged>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        public CheckForMisallocationAssignedEscalationValue(IUnitOfWork unitOfWork,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
            : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _codeSetRepository = codeSetRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public void Handle(CashFlowScenarioOptionsChanged fact)
        {
            var activeScenario = _cashFlowScenariosRepository.GetForRead(fact.ProjectId, false).GetActiveScenario();
            // Old warnings of this type are removed before any early return, so they disappear
            // even when there is no active scenario, escalation is off, or no option now points at
            // a misallocation code.
            _projectMessageManagementDomainService.RemoveSimilarMessages(fact.ProjectId, pm => pm.GetType() == typeof(CodeSetMisallocationAssignedEscalationValueProjectMessage));

            if (activeScenario == null)
                return;

            // Null scenario options or escalation options fall back to a freshly built default
            // object, so the checks below do not throw.
            var escalationOptions = activeScenario?.ScenarioOptions?.EscalationOptions ?? new CashFlowScenarioEscalationOptions();
            if (!escalationOptions.IsEscalationEnabled)
                return;

            var codeSets = _codeSetRepository.GetForRead(fact.ProjectId, false);

            var newMessages = new List<ProjectMessage>();
            foreach (var codeSetOption in escalationOptions.CodeSetEscalationOptions)
            {
                // The lookup is made with required set to false and its result is null-checked, so
                // an option whose code set is not found is skipped.
                var codeSet = codeSets.GetCodeSet(codeSetOption.CodeSetId, required: false);
                // Only options of the assign-to-specific-code type that have a non-empty allocated
                // code id are checked; other allocation types never raise this warning.
                if (codeSet != null && 
                    codeSetOption.EscalationAllocationType == CodeSetEscalationAllocationType.AssignEscalationToSpecificCode && 
                    !codeSetOption.AllocatedCodeId.IsNullOrEmpty())
                {
                    var allocatedCode = codeSet.GetCode(codeSetOption.AllocatedCodeId, required: false);
                    // A code that is not found is skipped; two options that both point at
                    // misallocation codes give two warnings, one per option.
                    if (allocatedCode != null && allocatedCode.IsMisallocationCode)
                        newMessages.Add(new CodeSetMisallocationAssignedEscalationValueProjectMessage(codeSet.Name, allocatedCode.Name, activeScenario.Name, activeScenario.Id));
                }
            }

            // With no new warnings, the source keeps whatever was left after the removal at the
            // top.
            if (!newMessages.Any())
                return;

            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.CashFlowOptions).ToList();
            // Any messages of this type still in the fetched list are dropped, so old and new
            // warnings do not end up side by side.
            projectMessages.Remove(m => m.GetType() == typeof(CodeSetMisallocationAssignedEscalationValueProjectMessage));
            projectMessages.AddRange(newMessages);

            // The whole set for the cash flow options source is replaced, so other message types
            // already in that source survive only because they were carried over in the list.
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.CashFlowOptions, projectMessages.ToArray());
        }
    }
}
