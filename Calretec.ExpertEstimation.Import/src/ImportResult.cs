/*
 * Collects what the import handlers produce from one VO project: the export model, warnings
 * printed after a successful import, and lookups from stub resource names and VO code set and code
 * ids to their Guids. Every collection starts empty rather than null.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import
{
    public class ImportResult
    {
        public ImportResult()
        {
            Warnings = new List<string>();
            Project = new ProjectExportModel();
            StubResourceIdByName = new Dictionary<string, System.Guid>();
            CodeSetIdsByVoCodeSetId = new Dictionary<int, System.Guid>();
            CodeIdsByVoCodeId = new Dictionary<int, System.Guid>();
        }

        public virtual IList<string> Warnings { get; private set; }

        public virtual ProjectExportModel Project { get; private set; }

        public IDictionary<string, System.Guid> StubResourceIdByName { get; private set; }

        public IDictionary<int, System.Guid> CodeSetIdsByVoCodeSetId { get; private set; }

        public IDictionary<int, System.Guid> CodeIdsByVoCodeId { get; private set; }
    }
}
