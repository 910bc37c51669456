namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Where conflicts of a paste are looked for and resolved.
    /// </summary>
    public enum ResolutionScope
    {
        Default,
        Global,
        Local,
        Manual,
        Naming,
        OneClip,
        Resource,
        ResourceScheduleOnly
    }
}
