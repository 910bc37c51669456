namespace Calretec.ExpertEstimation.Client
{
    /// <summary>
    /// Marks the client assembly, so modules can scan it by a type of their own
    /// (typeof(IAmClientProject).Assembly).
    /// </summary>
    public interface IAmClientProject
    {
    }
}
