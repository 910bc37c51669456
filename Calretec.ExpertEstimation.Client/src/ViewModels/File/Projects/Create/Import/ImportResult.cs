using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// What a project importer reports to the import screen: whether the import worked, the new
    /// project's id (on success), the warnings to show and the error text (on failure).
    /// </summary>
    public class ImportResult
    {
        public ReturnStatus Status { get; set; }

        public Guid? ProjectId { get; set; }

        public IList<string> Warnings { get; set; } = new List<string>();

        public string Error { get; set; }
    }
}
