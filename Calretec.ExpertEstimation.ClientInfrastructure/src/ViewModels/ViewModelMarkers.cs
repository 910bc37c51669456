namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// Only one tab of this screen is open at a time; opening it again brings that tab forward.
    /// </summary>
    public interface IAmASingleInstance
    {
    }

    /// <summary>
    /// A screen or pane that can be made read-only.
    /// </summary>
    public interface ISupportReadOnly
    {
        bool IsReadOnly { get; set; }
    }
}
