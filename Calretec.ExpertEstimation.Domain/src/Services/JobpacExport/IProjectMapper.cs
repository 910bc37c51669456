/*
 * Maps a JobpacExportContext into a JobpacExportModel in a single call.
 */
using Calretec.ExpertEstimation.ImportExport.Jobpac;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    public interface IProjectMapper
    {
        JobpacExportModel Map(JobpacExportContext context);
    }
}
