/*
 * Exports a project's attachment list, with each file's contents and named-cell definitions, and
 * re-creates it on import. Export fetches each attachment record separately and copies its
 * filename, MIME type and data alongside the project-level comment and named cells. Import chooses
 * between two paths by checking whether every exported entry lacks a file name. In that case the
 * files must already exist on this server and are linked by their exported ids, skipping any not
 * found. Otherwise every entry's data is stored as a new attachment under a fresh id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport;

public class ProjectAttachmentImportExportDomainService : DomainServiceThatWritesAggregates, IProjectAttachmentImportExportDomainService
{
    private readonly IProjectAttachmentRepository _projectAttachmentRepository;
    private readonly IAttachmentRepository _attachmentRepository;

    public ProjectAttachmentImportExportDomainService(IUnitOfWork unitOfWork, IProjectAttachmentRepository projectAttachmentRepository, IAttachmentRepository attachmentRepository)
        : base(unitOfWork)
    {
        _projectAttachmentRepository = projectAttachmentRepository;
        _attachmentRepository = attachmentRepository;
    }

    public ProjectAttachmentExportModel[] ExportWithAttachments(Guid projectId)
    {
        return _projectAttachmentRepository.GetForRead(projectId)
            .Items.Select(i =>
            {
                // One repository call per project attachment; the result is dereferenced without a
                // null check.
                var attachment = _attachmentRepository.Get(i.AttachmentId);

                return new ProjectAttachmentExportModel
                {
                    Id = i.Id,
                    AttachmentId = i.AttachmentId,
                    Comment = i.Comment,
                    NamedCellDefines = i.NamedCellDefineList.Items.ToDictionary(nc => nc.Name, nc => nc.Value),
                    FileName = attachment.Filename,
                    MimeType = attachment.MimeType,
                    Data = attachment.Data,
                    ImportNumericNamedCellsOnly = i.ImportNumericNamedCellsOnly
                };
            })
            .ToArray();
    }
    
    public void Import(IProjectImportContext importContext)
    {
        // A null or empty attachment list imports nothing and adds no warning.
        if (importContext.ExportModel.ProjectAttachments.IsNullOrEmpty()) return;
        // The choice is all-or-nothing. Example: three entries with one file name among them send
        // all three down the included-data path, including the two without names.
        if (importContext.ExportModel.ProjectAttachments.All(a => a.FileName.IsNullOrEmpty()))
        {
            ImportWithoutIncludedAttachments(importContext.ExportModel.ProjectAttachments, importContext.ProjectId, importContext.Warnings);
        }
        else
        {
            ImportWithIncludedAttachments(importContext.ExportModel.ProjectAttachments, importContext.ProjectId);
        }
    }

    private void ImportWithIncludedAttachments(ProjectAttachmentExportModel[] attachments, Guid projectId)
    {
        var projectAttachments = _projectAttachmentRepository.GetForWrite(projectId, UnitOfWork);

        foreach (var attachment in attachments)
        {
            // The exported AttachmentId is not reused, so importing the same export twice stores
            // two separate copies of each file.
            var attachmentId = Guid.NewGuid();
            _attachmentRepository.Add(new Attachment(attachmentId, attachment.FileName, attachment.MimeType, attachment.Data));
            var namedCells = attachment.NamedCellDefines.Select(kvp => new NamedCellDefine(kvp.Key, kvp.Value));
            // The exported project-attachment Id and the ImportNumericNamedCellsOnly flag are
            // kept, and the record points at the newly stored file.
            projectAttachments.AddProjectAttachment(projectId, attachment.Id, attachmentId, attachment.FileName, attachment.Comment, new NamedCellDefineList(namedCells), attachment.ImportNumericNamedCellsOnly);
        }
    }
    
    private void ImportWithoutIncludedAttachments(ProjectAttachmentExportModel[] attachments, Guid projectId, List<string> warnings)
    {
        var attachmentIds = attachments.Select(a => a.AttachmentId).ToArray();
        // Only metadata is requested to check existence; null results for unknown ids are dropped
        // before the ids are collected.
        var metadataIds = _attachmentRepository.GetMetadata(attachmentIds)
            .WithoutNullElements()
            .Select(a => a.Id)
            .ToHashSet();
        // Deferred query, evaluated once for the count and again in the loop below; both runs give
        // the same result against the fixed set.
        var filteredAttachments = attachments.Where(a => metadataIds.Contains(a.AttachmentId));
        
        // Example: five exported entries with three found on this server add one warning, and only
        // the three found are linked.
        if (filteredAttachments.Count() != attachments.Count())
        {
            warnings.Add("Some project attachments could not be imported as they don't exist on this server.");
        }
        
        // The aggregate is loaded for write even when no attachment survived the filter.
        var projectAttachments = _projectAttachmentRepository.GetForWrite(projectId, UnitOfWork);
        foreach (var attachment in filteredAttachments)
        {
            var namedCells = attachment.NamedCellDefines.Select(kvp => new NamedCellDefine(kvp.Key, kvp.Value));
            // ImportNumericNamedCellsOnly is always set to false on this path, unlike the
            // included-data path, which copies the exported value.
            projectAttachments.AddProjectAttachment(projectId, attachment.Id, attachment.AttachmentId, attachment.FileName, attachment.Comment, new NamedCellDefineList(namedCells), false);
        }
    }
}
