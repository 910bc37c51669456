/*
 * Reads global defines from a parsed array string, strips "#" from each name and rejects the list
 * if any name repeats, ignoring case. Rows come from an IArrayParser built by the injected
 * factory. Any failure while building them is wrapped in one ExpertEstimationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.Import;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class GlobalDefinesMapper : IGlobalDefinesMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public GlobalDefinesMapper(
            Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public GlobalDefineListExportModel Map(IGlobalDefines voProjectBase)
        {
            IList<GlobalDefineExportModel> exportList;
            try
            {
                // ToList runs the deferred query here, so parse and cast errors are raised inside
                // the try.
                exportList = GetDefines(voProjectBase).ToList();
            }
            catch (Exception ex)
            {
                throw new ExpertEstimationException("Could not import Global Defines. Please contact support.", ex);
            }

            if (exportList.Any())
            {
                // Names are compared case-insensitively in the current culture after "#" is
                // removed, so "#Rate" and "rate" count as duplicates.
                var names = exportList.Select(d => d.Name).Distinct(StringComparer.CurrentCultureIgnoreCase).ToList();
                var duplicates = exportList
                    .GroupBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase)
                    .Where(g => g.Count() > 1)
                    .Select(g => g.Key)
                    .ToArray();
                var duplicateNames = string.Join(",\r\n", duplicates);

                if (exportList.Count() != names.Count)
                    throw new ExpertEstimationException("Global Define names are not unique.\r\n" + duplicateNames);
            }
            
            return new GlobalDefineListExportModel
            {
                GlobalDefines = exportList
            };
        }

        private IEnumerable<GlobalDefineExportModel> GetDefines(IGlobalDefines voProjectBase)
        {
            // Each row must be an object[] with the name, a decimal value and the description in
            // columns 0 to 2 and the reference in column 5. Any other shape throws in the casts.
            return _arrayParser(voProjectBase.GlobDef)
                .Parse()
                .Cast<object[]>()
                .Select(row => new GlobalDefineExportModel
                {
                    Name = ((string) row[0]).Replace("#", string.Empty),
                    Value = (decimal) row[1],
                    Description = (string) row[2],
                    Reference = (string) row[5]
                });
        }
    }
}
