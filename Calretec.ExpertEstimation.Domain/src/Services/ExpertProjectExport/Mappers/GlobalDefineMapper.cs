/*
 * Copies the name, description, value and reference of each global define in the context into a
 * new export model. The models keep the context's order and are stored as an array on the export
 * model, so an empty collection gives an empty array.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class GlobalDefineMapper : IGlobalDefineMapper
    {

        public void MapGlobalDefines(ExpertProjectExportContext context)
        {
            List<GlobalDefineExportModel> logs = new List<GlobalDefineExportModel>();

            foreach (GlobalDefine item in context.GlobalDefines)
            {
                logs.Add(new GlobalDefineExportModel()
                {
                    Name = item.Name,
                    Description = item.Description,
                    Value = item.Value,
                    Reference = item.Reference,
                });
            }

            context.ExportModel.GlobalDefines = logs.ToArray();
        }

    }
}
