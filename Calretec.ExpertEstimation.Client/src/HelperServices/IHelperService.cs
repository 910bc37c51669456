namespace Calretec.ExpertEstimation.Client.HelperServices
{
    /// <summary>
    /// Marks the client's helper services (cost estimate, subcontractor comparison and
    /// spreadsheet helpers), so they can be registered together.
    /// </summary>
    public interface IHelperService
    {
    }
}
