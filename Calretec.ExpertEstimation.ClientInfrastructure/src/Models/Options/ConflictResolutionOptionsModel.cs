/*
 * Holds the user's default answer for each kind of paste or update conflict as its own settable
 * property, each typed by a separate options enum, plus one flag for the dialog. No property has
 * an initializer, so a new instance starts every answer at its enum's default value and the flag
 * at false.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The conflict resolution page of the options: the default answer to each kind of conflict
    /// met when pasting or updating, and whether the resolution dialog is skipped.
    /// </summary>
    public class ConflictResolutionOptionsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool DontShowModal { get; set; }

        public AppendOrReplaceOptions AppendOrReplaceOption { get; set; }

        public CodeAllocationsOptions CodeAllocationsOption { get; set; }

        public CostEstimateModeOptions CostEstimateModeOption { get; set; }

        /// <summary>
        /// The cost schedule and the resource user columns use the same enum type but keep separate
        /// answers, so changing one leaves the other as it was.
        /// </summary>
        public UserDefinedColumnsOptions CostScheduleUserDefinedColumnsOption { get; set; }

        public CurrenciesOptions CurrenciesOption { get; set; }

        public GlobalDefinesOptions GlobalDefinesOption { get; set; }

        public MatrixDefinesOptions MatrixDefinesOption { get; set; }

        public MatrixTemplateOptions MatrixTemplateOption { get; set; }

        public MetricsOptions MetricsOption { get; set; }

        /// <summary>
        /// Pasting and updating carbon factors have separate enums and properties (see
        /// UpdateCarbonFactorsOption), so one kind of data can have a different default for each
        /// action; the same split holds for carbon profiles, matrix items and resources.
        /// </summary>
        public PasteCarbonFactorsOptions PasteCarbonFactorsOption { get; set; }

        public PasteCarbonProfilesOptions PasteCarbonProfilesOption { get; set; }

        public PasteMatrixItemOptions PasteMatrixItemsOption { get; set; }

        public PasteResourcesOptions PasteResourcesOption { get; set; }

        public ProrataOptions ProrataOption { get; set; }

        public ResourceCalculationTemplateOptions ResourceCalculationTemplateOption { get; set; }

        public ResourceQuestionDefinesOptions ResourceQuestionDefinesOption { get; set; }

        public UserDefinedColumnsOptions ResourceUserDefinedColumnsOption { get; set; }

        public ScheduleQuestionDefinesOptions ScheduleQuestionDefinesOption { get; set; }

        public TakeOffSetsOptions TakeOffSetsOption { get; set; }

        public UpdateCarbonFactorsOptions UpdateCarbonFactorsOption { get; set; }

        public UpdateCarbonProfilesOptions UpdateCarbonProfilesOption { get; set; }

        public UpdateMatrixItemOptions UpdateMatrixItemsOption { get; set; }

        public UpdateResourceOptions UpdateResourceOption { get; set; }
    }
}
