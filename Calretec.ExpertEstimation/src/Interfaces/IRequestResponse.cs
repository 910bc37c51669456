namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Marks a contract that travels between client and server as a request or a response.
    /// </summary>
    public interface IRequestResponse
    {
    }
}
