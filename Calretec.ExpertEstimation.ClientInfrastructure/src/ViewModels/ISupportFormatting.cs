/*
 * Gives access to an object's FormattingViewModel through a get-only property.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface ISupportFormatting
    {
        FormattingViewModel FormattingViewModel { get; }
    }
}
