/*
 * A persisted user column, identified by id, with a name, a description and a reference.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUserColumn : IEntity, IIdentifiable, IGetPersisted
    {
        string Name { get; }
        string Description { get; }

        string Reference { get; }
    }
}
