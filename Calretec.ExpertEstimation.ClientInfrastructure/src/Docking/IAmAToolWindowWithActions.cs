namespace Calretec.ExpertEstimation.ClientInfrastructure.Docking
{
    /// <summary>
    /// A tool window that has ribbon actions of its own (its ribbon shows while it has the focus).
    /// </summary>
    public interface IAmAToolWindowWithActions : IAmAToolWindow
    {
    }
}
