namespace Calretec.ExpertEstimation.ClientInfrastructure.Attributes
{
    /// <summary>
    /// On a Handle method: the client event broker delivers the event on the UI thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HandleOnMainThreadAttribute : Attribute
    {
    }

    /// <summary>
    /// On a Handle method: the handler expects to run off the UI thread (the broker's default for
    /// non-view handlers).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HandleInBackgroundAttribute : Attribute
    {
    }
}
