/*
 * Defines a check of resource spreadsheet values for one project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues
{
    public interface IResourceValuesCheckerDomainService
    {
        void CheckSpreadsheetValues(Guid projectId);
    }
}
