namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Marks a class as a check handler; the server registers every class that carries it and the
    /// check broker resolves the ICarryOutChecks&lt;T&gt; ones for each check.
    /// </summary>
    public interface ICarryOutChecks
    {
    }
}
