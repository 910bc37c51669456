/*
 * Creates currency report DTOs from a project's currencies, with the project id passed separately.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
    public interface ICurrencyReportDtoDomainService
    {
		IEnumerable<CurrencyReportDto> CreateCurrencies(Guid projectId, IEnumerable<IProjectCurrency> currencies);
    }
}
