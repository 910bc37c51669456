using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesIsActive;

/// <summary>
/// Same rule as the options handler, applied when a scenario becomes active or inactive.
/// </summary>
public class UpdateCurrentMarginSettings : EventHandlerBase, IHandle<CashFlowScenarioIsActiveChanged>
{
    private readonly IMarginSettingsRepository _marginSettingsRepository;
    private readonly IMarginUpdateDomainService _marginUpdateDomainService;

    public UpdateCurrentMarginSettings(
        IUnitOfWork unitOfWork,
        IMarginSettingsRepository marginSettingsRepository,
        IMarginUpdateDomainService marginUpdateDomainService) : base(unitOfWork)
    {
        _marginSettingsRepository = marginSettingsRepository;
        _marginUpdateDomainService = marginUpdateDomainService;
    }


    /// <summary>
    /// Becoming inactive needs no margin change; only a newly active, non-escalating scenario can
    /// require one.
    /// </summary>
    public void Handle(CashFlowScenarioIsActiveChanged fact)
    {
        // we only need to process if this is the active scenario
        if (!fact.Scenario.IsActive)
        {
            return;
        }

        // ok, if escelation enabled, we do not want to do anything
        if (fact.Scenario.ScenarioOptions.EscalationOptions.IsEscalationEnabled)
        {
            return;
        }

        // it is current! so we need to check whether the current profile is set to got to preset on escelation
        var marginSettings = _marginSettingsRepository.GetForRead(fact.ProjectId);
        // One preset margin is enough to trigger the update, and the service is then called once.
        var preset = marginSettings.ProjectMarginSettings.Margins.Any(item => item.CalculationType == MarginCalculationType.OnTotalCostWithEscalation);
        if (preset)
        {
            _marginUpdateDomainService.EscelationNoLongerEnabled(fact.ProjectId);
        }
    }
}
