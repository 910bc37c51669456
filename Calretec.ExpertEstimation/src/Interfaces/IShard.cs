namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// A part of an aggregate stored on its own and loaded by id into its <see cref="IShardOwner"/>.
    /// </summary>
    public interface IShard : IIdentifiable
    {
    }
}
