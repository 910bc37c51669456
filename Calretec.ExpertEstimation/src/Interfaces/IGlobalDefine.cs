/*
 * Named global define with a description, reference text and a non-null decimal value.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IGlobalDefine : IGetPersisted
    {
        string Name { get; }
        string Description { get; }
        string Reference { get; }
        decimal Value { get; }
    }
}
