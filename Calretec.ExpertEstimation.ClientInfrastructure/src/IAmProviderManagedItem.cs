namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// An item whose lifetime a data provider manages (created, updated and removed by it from
    /// server messages).
    /// </summary>
    public interface IAmProviderManagedItem
    {
    }
}
