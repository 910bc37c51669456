/*
 * Returns system diagnostic text for logging by handing the drive label and extended-memory flag
 * straight to the static diagnostics helper and returning its string unchanged.
 */
using Calretec.ExpertEstimation.Diagnostics;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class SystemInformationQueryDomainService : DomainService,
        ISystemInformationQueryDomainService
    {
        public string GetSystemInformationLoggingData(string driveLabel, bool getExtendedServerMemoryInformation = false)
        {
            return SystemInformationDiagnostics.GetSystemDiagnosticData(driveLabel, getExtendedServerMemoryInformation);
        }
    }


    public interface ISystemInformationQueryDomainService
    {
        /// <summary>
        /// The drive label defaults to null only here, so callers using the interface type may omit
        /// it, while callers using the class type must pass it.
        /// </summary>
        string GetSystemInformationLoggingData(string driveLabel = null,
            bool getExtendedServerMemoryInformation = false);
    }
}
