using Calretec.ExpertEstimation.Interfaces.CodeFlow;

namespace Calretec.ExpertEstimation.Client.Models.CodeFlow
{
    /// <summary>
    /// Code flow of a code set: its daily results, or none while the server is still calculating.
    /// </summary>
    public class CodeFlowModel : ICodeFlowModel
    {
        public ICodeFlowDailyResultDataModel[] Results { get; set; }
        public bool IsCalculating { get; set; }
    }
}
