namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// A grid view that shows or hides the unit quantity (and unit rate) summary columns the
    /// units ribbon drop-down toggles.
    /// </summary>
    public interface IToggleUnitQuantities
    {
    }
}
