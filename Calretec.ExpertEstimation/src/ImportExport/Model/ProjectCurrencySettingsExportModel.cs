/*
 * Export record for a project's currency setup, holding the base currency code plus a list of
 * other currencies and their rates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectCurrencySettings", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectCurrencySettingsExportModel
    {
        public ProjectCurrencySettingsExportModel()
        {
            // Starting with an empty list lets callers add currencies without creating the list
            // first.
            ProjectCurrencies = new List<ProjectCurrencyExportModel>();
        }

        [DataMember]
        public IList<ProjectCurrencyExportModel> ProjectCurrencies { get; set; }

        [DataMember]
        public string ProjectBaseCurrency { get; set; }
    }
}
