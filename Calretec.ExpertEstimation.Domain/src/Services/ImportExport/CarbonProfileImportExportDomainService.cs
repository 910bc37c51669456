using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport;

/// <summary>
/// Imports carbon profiles under fresh ids and records the old-to-new id map in the import context,
/// so later import steps can re-point their references.
/// </summary>
public sealed class CarbonProfileImportExportDomainService
    : DomainServiceThatWritesAggregates,
      ICarbonProfileImportExportDomainService,
      IImportAndExport
{
    private readonly ICarbonProfileRepository _repository;

    public CarbonProfileImportExportDomainService(
        IUnitOfWork unitOfWork,
        ICarbonProfileRepository repository) : base(unitOfWork)
    {
        _repository = repository;
    }

    public void Import(IProjectImportContext importContext)
    {
        var exportModels = importContext.ExportModel.ResourceSchedule.CarbonProfiles;

        if (exportModels.IsNullOrEmpty())
        {
            return;
        }

        // Loaded only when there is something to import, so an empty export never opens the
        // aggregate for write.
        CarbonProfiles profiles = _repository.GetForWrite(importContext.ProjectId, UnitOfWork);

        // For every profile we choose to apply a new id, so Profile.Id collision is impossible.
        // The mapping from exported id to new id is passed on to the import context.
        var carbonProfileNewIdsByExportId = new Dictionary<Guid, Guid>();

        CarbonProfile[] profilesToImport = exportModels.Select(
                item => CreateCarbonProfile(item, carbonProfileNewIdsByExportId)
            )
            .ToArray();

        profiles.Import(profilesToImport);

        // Added only after the profiles have been imported, so the context never maps to profiles
        // that failed to import.
        importContext.CarbonProfileNewIdsByExportId.AddRange(carbonProfileNewIdsByExportId);
    }

    private static CarbonProfile CreateCarbonProfile(
        CarbonProfileExportModel item,
        Dictionary<Guid, Guid> carbonProfileNewIdByExportIdMapping)
    {
        // Factor values can only refer Factor.Id-s, so there can be no
        // collisions on importing factor values to different profiles.
        ICarbonProfileFactorValue[] factorValues = item
            .FactorValues
            .Select(CarbonProfileFactorValue.Create)
            .ToArray();

        // We assigned a new id to the pasted profile,
        // it is now fresh so no chance for conflicts.
        Guid newId = Guid.NewGuid();

        // Dictionary.Add throws if the export contains two profiles with the same id, which stops
        // the import rather than silently mapping one of them.
        carbonProfileNewIdByExportIdMapping.Add(item.Id, newId);

        return new CarbonProfile(
            newId,
            item.Name,
            item.Description,
            item.Unit,
            item.Category,
            item.Notes,
            factorValues
        );
    }

    /// <summary>
    /// Returns an empty array rather than null when the project has no carbon profiles.
    /// </summary>
    public CarbonProfileExportModel[] Export(Guid projectId)
    {
        IDictionary<Guid, ICarbonProfile>? itemsById = _repository.GetForRead(projectId)?.ItemsById;

        return itemsById == null
            ? Array.Empty<CarbonProfileExportModel>()
            : itemsById.Values.Select(CarbonProfileExportModel.From).ToArray();
    }
}
