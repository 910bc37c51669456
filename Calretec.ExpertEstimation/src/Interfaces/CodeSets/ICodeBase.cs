/*
 * Read-only code fields shared by the code types, added on top of the identity, name and parent
 * contracts.
 */
namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeBase : IEntity, IIdentifiable, IHaveAName, IHaveAParent
    {
        string Description { get; }
        string LookupValue { get; }
        decimal Quantity { get; }
        string Unit { get; }
    }
}
