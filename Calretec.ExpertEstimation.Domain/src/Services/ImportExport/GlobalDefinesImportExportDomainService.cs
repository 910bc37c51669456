/*
 * Exports a project's global defines into export models and imports them back into a project's
 * global define list. Export reads the list and maps each define, including spreadsheet link
 * fields only when they are requested and the define has a spreadsheet id. Import turns the export
 * models into DTOs, giving defines without a sort order numbers above the highest supplied one,
 * and adds them to the list fetched for write through the unit of work held by the base class.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class GlobalDefinesImportExportDomainService : DomainServiceThatWritesAggregates, IGlobalDefinesImportExportDomainService, IImportAndExport
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        public GlobalDefinesImportExportDomainService(IUnitOfWork unitOfWork, IGlobalDefineListRepository globalDefineListRepository) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
        }

        public GlobalDefineListExportModel Export(Guid projectId, bool withSpreadsheetLinks)
        {
            IEnumerable<GlobalDefine> globalDefines = _globalDefineListRepository.GetForRead(projectId, true).Items;

            return new GlobalDefineListExportModel
            {
                GlobalDefines = globalDefines.Select(gd => ToExportModel(gd, withSpreadsheetLinks)).ToList(),
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            // A missing section or an empty list returns early, so the repository is never fetched
            // for write.
            if (importContext.ExportModel.GlobalDefines == null ||
                importContext.ExportModel.GlobalDefines.GlobalDefines.IsNullOrEmpty())
            {
                return;
            }

            IList<GlobalDefineExportModel> globalDefines = importContext.ExportModel.GlobalDefines.GlobalDefines;
            // Inside checked, an overflow in the sort order arithmetic throws an OverflowException
            // instead of wrapping.
            checked
            {
                // Sort orders 3, none, 7 give a start of 8; if none have a sort order,
                // DefaultIfEmpty yields 0 and numbering starts at 1.
                var nextSortOrder = globalDefines.Where(g => g.SortOrder.HasValue).Select(g => g.SortOrder.Value).DefaultIfEmpty().Max() + 1;
                var dtoGlobalDefines = new List<GlobalDefineDto>();
                foreach (var globalDefine in globalDefines)
                {
                    // The counter advances on every item, including those with their own sort
                    // order: for 3, none, 7 the define without one gets 9, not 8.
                    var sortOrder = globalDefine.SortOrder ?? nextSortOrder;
                    // A named reference is kept only when a spreadsheet id is present; with an
                    // empty id it becomes an empty string.
                    dtoGlobalDefines.Add(new GlobalDefineDto
                    {
                        Id = globalDefine.Id,
                        Name = globalDefine.Name,
                        Value = globalDefine.Value,
                        Description = globalDefine.Description,
                        Reference = globalDefine.Reference,
                        Category = globalDefine.Category,
                        SpreadsheetId = globalDefine.SpreadsheetId,
                        SpreadsheetNamedReference = globalDefine.SpreadsheetId == Guid.Empty ? string.Empty : globalDefine.SpreadsheetNamedReference,
                        SortOrder = sortOrder,
                    });
                    ++nextSortOrder;
                }

                // The list is fetched for write only after all DTOs are built without error.
                var globalDefineList = _globalDefineListRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
                globalDefineList.AddGlobalDefines(dtoGlobalDefines);
            }

        }

        /// <summary>
        /// Defines without a spreadsheet id never get link fields; defines with one get them only
        /// when withSpreadsheetLinks is true, and otherwise they are left unset.
        /// </summary>
        private static GlobalDefineExportModel ToExportModel(GlobalDefine globalDefine, bool withSpreadsheetLinks = false)
        {
            var model = new GlobalDefineExportModel
            {
                Id = globalDefine.Id,
                Name = globalDefine.Name,
                SortOrder = globalDefine.SortOrder,
                Description = globalDefine.Description,
                Reference = globalDefine.Reference,
                Category = globalDefine.Category,
                Value = globalDefine.Value,
            };

            if (globalDefine.SpreadsheetId == Guid.Empty)
            {
                return model;
            }

            if (withSpreadsheetLinks)
            {
                model.SpreadsheetId = globalDefine.SpreadsheetId;
                model.SpreadsheetNamedReference = globalDefine.SpreadsheetNamedReference;
            }

            return model;
        }
    }
}
