/*
 * A licence monitor with a Start call and a call that turns licence information into a result.
 */
namespace Calretec.ExpertEstimation.Client.Features.Licencing
{
    public interface ILicenceMonitor
    {
        void Start();
        LicenceMonitorResult ProcessLicenceInformation();
    }
}
