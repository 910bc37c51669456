/*
 * A user macro that carries text to insert, plus free-text grouping and description strings, on
 * top of the base macro settings.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class TextInsertUserMacroModel : UserMacroModel
    {
        public string InsertText { get; set; }
        public string Grouping { get; set; }
        public string Description { get; set; }
    }
}
