namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// How much of each resource (by id) and of each unit (by name) a line uses.
    /// </summary>
    public class ResourceUsageDataModel
    {
        public ResourceUsageDataModel() : this(null, null)
        {
        }

        public ResourceUsageDataModel(Dictionary<Guid, decimal> resourceQuantities, Dictionary<string, decimal> unitQuantities)
        {
            ResourceQuantities = resourceQuantities ?? new Dictionary<Guid, decimal>();
            UnitQuantities = unitQuantities ?? new Dictionary<string, decimal>();
        }

        public Dictionary<Guid, decimal> ResourceQuantities { get; }

        public Dictionary<string, decimal> UnitQuantities { get; }
    }
}
