/*
 * Copies global define values onto GlobalDefineDataModel instances, either into an existing model
 * (MapFrom) or into a new one (ToGlobalDefineDataModel). The full DTO also carries the id and the
 * spreadsheet fields. The paste request carries only six fields and supplies the name through
 * ResolvedName.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Translation
{
    public static class DataModelToDtoTranslation
    {
        /// <summary>
        /// Every listed field is overwritten, Id included, so the target takes the identity of the
        /// DTO as well as its values.
        /// </summary>
        public static void MapFrom(this GlobalDefineDataModel target, GlobalDefineDto source)
        {
            target.Id = source.Id;
            target.SortOrder = source.SortOrder;
            target.Name = source.Name;
            target.Description = source.Description;
            target.Reference = source.Reference;
            target.Category = source.Category;
            target.Value = source.Value;
            target.SpreadsheetId = source.SpreadsheetId;
            target.SpreadsheetNamedReference = source.SpreadsheetNamedReference;
            target.SpreadsheetValue = source.SpreadsheetValue;
        }

        public static GlobalDefineDataModel ToGlobalDefineDataModel(this GlobalDefineDto source)
        {
            // Building the model from the DTO is left to the model's own constructor.
            return new GlobalDefineDataModel(source);
        }

        /// <summary>
        /// Only six fields are set. Id and the spreadsheet fields keep the values they already had,
        /// so an existing model keeps its identity while taking the pasted values.
        /// </summary>
        public static void MapFrom(this GlobalDefineDataModel target, GlobalDefinePasteRequestDto source)
        {
            target.Name = source.ResolvedName;
            target.Value = source.Value;
            target.Description = source.Description;
            target.Reference = source.Reference;
            target.SortOrder = source.SortOrder;
            target.Category = source.Category;
        }

        /// <summary>
        /// Sets the same six fields as the paste MapFrom, but on a model made with the
        /// parameterless constructor. Id and the spreadsheet fields keep whatever that constructor
        /// gives them.
        /// </summary>
        public static GlobalDefineDataModel ToGlobalDefineDataModel(this GlobalDefinePasteRequestDto source)
        {
            GlobalDefineDataModel target = new GlobalDefineDataModel();
            target.Name = source.ResolvedName;
            target.Value = source.Value;
            target.Description = source.Description;
            target.Reference = source.Reference;
            target.SortOrder = source.SortOrder;
            target.Category = source.Category;
            return target;
        }
    }
}
