/*
 * Moves a project's carbon factors between the stored carbon profile aggregate and export models:
 * Export maps the stored factors out, while Import builds factors from the export model and hands
 * them to the aggregate opened for writing in the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport;

public sealed class CarbonFactorImportExportDomainService
    : DomainServiceThatWritesAggregates,
      ICarbonFactorImportExportDomainService,
      IImportAndExport
{
    private readonly ICarbonProfileRepository _repository;

    public CarbonFactorImportExportDomainService(
        IUnitOfWork unitOfWork,
        ICarbonProfileRepository repository) : base(unitOfWork)
    {
        _repository = repository;
    }

    public CarbonFactorExportModel[] Export(Guid projectId)
    {
        CarbonProfiles? profiles = _repository.GetForRead(projectId);

        // A missing aggregate and a null factor map both give an empty array rather than null.
        return profiles?.FactorsById is not {} factorsById
            ? Array.Empty<CarbonFactorExportModel>()
            : factorsById.Values.Select(CarbonFactorExportModel.From).ToArray();
    }

    public void Import(IProjectImportContext importContext)
    {
        var exportModels = importContext.ExportModel.ResourceSchedule.CarbonFactors;

        // With nothing to import, the aggregate is not even loaded for writing.
        if (exportModels.IsNullOrEmpty())
        {
            return;
        }

        // UnitOfWork is the one passed to the constructor through the base class, which ties this
        // write to it.
        CarbonProfiles profiles = _repository.GetForWrite(importContext.ProjectId, UnitOfWork);

        CarbonFactor[] factors = exportModels
            .Select(CarbonFactor.Create)
            .ToArray();

        profiles.Import(factors);
    }
}
