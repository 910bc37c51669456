namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    /// <summary>
    /// Declares no extension methods.
    /// </summary>
    public static class ScheduledCalculationExtensions
    {
    }
}
