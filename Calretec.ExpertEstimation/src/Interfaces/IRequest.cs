namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Marks a contract that a client sends to the server as a request.
    /// </summary>
    public interface IRequest
    {
    }
}
