namespace Calretec.ExpertEstimation.Domain.Facts
{
    /// <summary>
    /// Something that happened in the domain; raised through the fact broker to its handlers.
    /// </summary>
    public interface IFact
    {
    }
}
