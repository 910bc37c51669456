namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Marks a class as a fact handler; the server registers every class that carries it and the
    /// fact broker resolves the IHandle&lt;T&gt; ones for each raised fact.
    /// </summary>
    public interface IHandleFacts
    {
    }
}
