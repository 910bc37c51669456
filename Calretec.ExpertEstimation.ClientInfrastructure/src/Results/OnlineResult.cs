/*
 * Pairs an OnlineResultStatus with a result string; both default to Success and an empty string.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class OnlineResult
    {
        public OnlineResult(OnlineResultStatus status = OnlineResultStatus.Success, string result = "")
        {
            this.Status = status;
            this.Result = result;
        }
        public OnlineResultStatus Status { get; set; }
        public string Result { get; set; }
        /// <summary>
        /// A single shared instance built from those defaults.
        /// </summary>
        public static readonly OnlineResult Success = new OnlineResult();
    }

}
