namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// The layout of a cost estimate screen sent with a layout update (its grid layout).
    /// </summary>
    public class CostEstimateLayoutModel
    {
        public string GridLayout { get; set; }
    }
}
