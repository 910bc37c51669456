/*
 * Save request over ProjectPropertiesDto data, adding a settable CancelSave flag and an
 * IsDataComplete check on that data.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;

public class ProjectPropertiesSaveClientRequest : DataToSaveClientRequest<ProjectPropertiesDto>
{
    public ProjectPropertiesSaveClientRequest(Guid scopeId) : base(scopeId) {}

    public bool CancelSave { get; set; }

    public bool IsDataComplete()
    {
        // Returns true only when ProjectId is not Guid.Empty and all thirteen listed sections are
        // non-null. A single null section, such as Spread, makes it false. Because &&
        // short-circuits, checking stops at the first failure.
        return Data.ProjectId != Guid.Empty
               && Data.Calculations != null
               && Data.CashFlow != null
               && Data.Currency != null
               && Data.Details != null
               && Data.Display != null
               && Data.OpeningNote != null
               && Data.ProjectDates != null
               && Data.Resources != null
               && Data.Schedules != null
               && Data.Spread != null
               && Data.TaxInfo != null
               && Data.TsAndCs != null
               && Data.LinkedProjects != null;
    }
}
