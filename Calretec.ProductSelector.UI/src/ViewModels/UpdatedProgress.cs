/*
 * Immutable progress report made of a line of text and an optional value; UpgradeViewModel treats
 * null or int.MinValue as indeterminate.
 */
namespace Calretec.ProductSelector.UI.ViewModels
{
    public class UpdatedProgress
    {
        public string ProgressInformation { get; private set; }
        public int? ProgressValue { get; private set; }

        public UpdatedProgress(string progressInformation, int? progressValue = null)
        {
            ProgressInformation = progressInformation;
            ProgressValue = progressValue;
        }
    }
}
