/*
 * Defines project-scoped checks for managed defines linked to spreadsheets. It offers a full value
 * check, a yes-or-no test for whether managed defines reference the given spreadsheets, and a
 * lookup that returns the linked define information.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues
{
    public interface IManagedDefineValuesCheckerDomainService
    {
        void CheckSpreadsheetValues(Guid projectId);
        bool DoManagedDefinesReferenceSpreadsheets(Guid projectId, List<Guid> spreadsheetIds);
        SpreadsheetLinkedManagedDefinesResponse GetLinkedManagedDefineInformation(Guid projectId, List<Guid> spreadsheetIds);
    }
}
