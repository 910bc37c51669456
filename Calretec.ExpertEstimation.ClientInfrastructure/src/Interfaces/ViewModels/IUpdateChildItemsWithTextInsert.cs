/*
 * One callback receives a row, its new string value, the previous value, the property name and an
 * untyped tag.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    public interface IUpdateChildItemsWithTextInsert
    {
        void UpdateLinePropertyFromTextInsert(object row, string newValue, object previousValue, string propertyName,
            object tag);
    }
}
