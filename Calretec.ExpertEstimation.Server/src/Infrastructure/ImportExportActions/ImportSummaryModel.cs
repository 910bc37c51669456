/*
 * Holds project counts and failure details from an import and serialises them as indented JSON
 * with Newtonsoft. The three counts are always written. FailedImportFolder and FailedProjectNames
 * are left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public sealed class ImportSummaryModel
    {
        public int NoOfFailedProjects { get; set; }
        public int NoOfSuccessfulProjects { get; set; }
        public int TotalNoOfProjects { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string FailedImportFolder { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string[] FailedProjectNames { get; set; }

        public string AsJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings());
        }
    }
}
