/*
 * Checks a project's currency setup when the scheduled currency calculation runs and records the
 * findings as project messages. Validate reads the project and its resource schedule. It flags
 * listed currencies whose rate from the base currency is exactly one, and currency codes used by
 * non-group resources that the project does not list. The combined messages go to the unit of work
 * as a callback that replaces every message of the ProjectCurrencies source. An empty result
 * therefore clears earlier messages.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Currency;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.DomainValidators.Currency;

[Calculates(ScheduledCalculationType.Currency)]
public class CurrencyValidatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
{
    private readonly IProjectRepository _projectRepository;
    private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;

    public CurrencyValidatorDomainService(
        IUnitOfWork unitOfWork,
        IProjectRepository projectRepository,
        IProjectMessageManagementDomainService projectMessageManagementDomainService,
        IResourceScheduleRepository resourceScheduleRepository)
        : base(unitOfWork)
    {
        _projectRepository = projectRepository;
        _projectMessageManagementDomainService = projectMessageManagementDomainService;
        _resourceScheduleRepository = resourceScheduleRepository;
    }

    public void Validate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
        var project = _projectRepository.GetForRead(scheduledCalculationContext.ProjectId, false);
        var resourceSchedule = _resourceScheduleRepository.GetForRead(scheduledCalculationContext.ProjectId, false);

        var currencyInformation = project
            .ProjectCurrencySettings
            .ProjectCurrencies
            .ToArray();

        // The base currency itself is excluded, so only other currencies at a rate of exactly 1
        // are reported. With base GBP, an entry EUR at 1 is flagged and GBP at 1 is not.
        var currencyExchangeRateOfOneUsed = currencyInformation
            .Where(ci => ci.BaseCurrencyToCurrency == decimal.One)
            .Where(ci => ci.CurrencyCode != project.ProjectCurrencySettings.ProjectBaseCurrency)
            .Select(ci => new CurrencyExchangeRateOfOneProjectMessage(ci.CurrencyCode, scheduledCalculationContext.ProjectId))
            .ToList();

        var unavailableCurrenciesUsed = resourceSchedule
            .ItemsById
            .Values
            .Where(r => CommonConstants.NonGroupResourceTypes.Contains(r.ResourceType))
            .Cast<BaseResource>()
            .Select(br => br.CurrencyCode)
            .ToHashSet()
            .Where(cc => currencyInformation.None(ci => ci.CurrencyCode == cc))
            .Select(ci => new CurrencyDoesNotExistProjectMessage(ci, scheduledCalculationContext.ProjectId))
            .ToList();

        var messages = new List<ProjectMessage>();
        messages.AddRange(currencyExchangeRateOfOneUsed);
        messages.AddRange(unavailableCurrenciesUsed);

        // The message list is built now, and the callback later passes it whole to the message
        // service.
        UnitOfWork.AddProjectMessageUpdateCallback(() =>
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                scheduledCalculationContext.ProjectId,
                ProjectMessageSource.ProjectCurrencies,
                messages.ToArray()));
    }

    /// <summary>
    /// Calculate is the entry point for the scheduled calculation and only delegates to Validate.
    /// </summary>
    public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
        Validate(scheduledCalculationContext);
    }
}
