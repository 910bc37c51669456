/*
 * Defines a check of spreadsheet values for one project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues
{
    public interface IGlobalDefineValuesCheckerDomainService
    {
        void CheckSpreadsheetValue(Guid projectId);
    }
}
