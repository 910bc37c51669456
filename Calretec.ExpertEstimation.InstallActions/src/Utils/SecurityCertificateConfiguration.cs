/*
 * Three levels for a security certificate setting: disabled, enabled or required.
 */
namespace Calretec.ExpertEstimation.InstallActions.Utils
{
    public enum SecurityCertificateConfiguration
    {
        Disabled = 0,
        Enabled = 1,
        Required = 2,
    }
}
