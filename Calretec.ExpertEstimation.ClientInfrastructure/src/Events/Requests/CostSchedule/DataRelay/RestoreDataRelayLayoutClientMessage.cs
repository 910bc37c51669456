namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule.DataRelay;

/// <summary>
/// Message asking grid layouts to be restored; each flag picks one grid.
/// </summary>
public class RestoreDataRelayLayoutClientMessage : ClientMessageBase
{
    public RestoreDataRelayLayoutClientMessage()
    {
    }

    /// <summary>
    /// The local grid is that where we receive the data via drag and drop from the source grid.
    /// </summary>
    public bool RestoreLocalGrid { get; set; }
    
    /// <summary>
    /// The source grid is that where we send the data via drag and drop to the local grid.
    /// </summary>
    public bool RestoreSourceGrid { get; set; }
}
