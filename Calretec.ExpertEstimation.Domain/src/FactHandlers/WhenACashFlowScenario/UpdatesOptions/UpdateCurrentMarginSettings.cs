using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.UpdatesOptions;

/// <summary>
/// Reacts to scenario option changes by moving margin settings off presets once escalation is
/// turned off on the active scenario.
/// </summary>
public class UpdateCurrentMarginSettings : EventHandlerBase, IHandle<CashFlowScenarioOptionsChanged>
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
    /// Inactive scenarios and scenarios that still escalate leave margin settings untouched.
    /// </summary>
    public void Handle(CashFlowScenarioOptionsChanged fact)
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
        // Margin settings are only read here; any change goes through the margin update service.
        foreach (var margin in marginSettings.ProjectMarginSettings.Margins)
        {
            if (margin.CalculationType == MarginCalculationType.OnTotalCostWithEscalation)
            {
                _marginUpdateDomainService.EscelationNoLongerEnabled(fact.ProjectId);
            }
        }
    }
}
