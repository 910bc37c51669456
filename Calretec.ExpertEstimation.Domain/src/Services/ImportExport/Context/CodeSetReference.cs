/*
 * Pairs a code set's id in the export file and its name with the id it was given on import.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Context
{
    public class CodeSetReference
    {
        public Guid ExportedId { get; set; }
        public string CodeSetName { get; set; }
        public Guid ImportedId { get; set; }
    }
}
