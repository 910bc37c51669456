/*
 * Maps managed defines between the domain collection and export models in both directions.
 * Spreadsheet link fields are exported only on request, while import always passes them through
 * from the model. As a result, defines exported without links come back with those fields unset.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ManagedDefinesImportExportDomainService : DomainService,
        IManagedDefinesImportExportDomainService
    {
        public IManagedDefines Import(IEnumerable<ManagedDefineExportModel> defines)
        {
            // A null or empty input yields an empty ManagedDefines rather than null, so callers
            // always receive a usable collection.
            if (!defines.IsNullOrEmpty())
            {
                return new ManagedDefines(
                    defines.Select(def =>
                        new ManagedDefine(def.OrderNumber, def.Name, def.Description, def.Value,
                            def.SpreadsheetId, def.SpreadsheetNamedReference, def.TokenisedSpreadsheetNamedReference, def.Reference)).ToArray());
            }

            return new ManagedDefines();
        }

        public ManagedDefineExportModel[] Export(IManagedDefines defines, bool withExcelLinks)
        {
            if ((defines == null) || defines.Defines.IsNullOrEmpty())
            {
                // Returns an empty array, not null, when there is nothing to export, covering both
                // a missing collection and one with no defines.
                return new ManagedDefineExportModel[0];
            }

            var model = new List<ManagedDefineExportModel>();
            foreach (var def in defines.Defines)
            {
                var item = new ManagedDefineExportModel()
                {
                    OrderNumber = def.OrderNumber,
                    Name = def.Name,
                    Description = def.Description,
                    Value = def.Value,
                    Reference = def.Reference
                };

                // Order number, name, description, value and reference are always written; the
                // three spreadsheet fields are copied only when withExcelLinks is true and
                // otherwise keep the model's defaults.
                if (withExcelLinks)
                {
                    item.SpreadsheetId = def.SpreadsheetId;
                    item.SpreadsheetNamedReference = def.SpreadsheetNamedReference;
                    item.TokenisedSpreadsheetNamedReference = def.TokenisedSpreadsheetNamedReference;
                }

                model.Add(item);
            }

            return model.ToArray();
        }
    }
}
