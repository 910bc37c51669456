/*
 * Plain data holder: a layout's view reference, its name and its grid layout text.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    public class LayoutImportItem
    {
        public string ViewIdReference { get; set; }
        public string Name { get; set; }
        public string GridLayout { get; set; }
    }
}
