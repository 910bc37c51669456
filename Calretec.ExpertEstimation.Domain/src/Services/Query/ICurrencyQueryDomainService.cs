/*
 * Answers currency lookups: the full list of currency entries, the currencies set on one project,
 * and that project's base currency as a string.
 */
using Calretec.ExpertEstimation.Dtos.Currencies;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface ICurrencyQueryDomainService
    {
        CurrencyEntryDto[] GetCurrencies();
        ProjectCurrencyDto[] GetProjectCurrencies(Guid projectId);
        string GetProjectBaseCurrency(Guid projectId);
    }
}
