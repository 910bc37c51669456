/*
 * Order values for pre-install steps; Default, at zero, is the only one.
 */
namespace Calretec.ExpertEstimation.Server.Install
{
    public enum PreInstallExecutionOrderValue
    {
        Default = 0
    }
}
