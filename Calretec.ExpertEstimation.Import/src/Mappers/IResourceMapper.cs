/*
 * Contract for mapping one resource to an export model, using the units-per-unit text, resource
 * ids by name and the calculation templates.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IResourceMapper
    {
        ResourceExportModel Map(VOResource voresource, string unitsPerUnit, IDictionary<string, Guid> resourceIdsByName, ResourceCalculationTemplateListExportModel templates);
    }
}
