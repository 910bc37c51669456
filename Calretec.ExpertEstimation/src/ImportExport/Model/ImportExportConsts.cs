namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Constants of the project export format.
    /// </summary>
    public static class ImportExportConsts
    {
        /// <summary>
        /// The data contract namespace of the export model.
        /// </summary>
        public const string DataContractExportNamespace = "http://calretec.com.au/ExpertEstimation";
    }

    /// <summary>
    /// The export model's constants under the name its data contracts use.
    /// </summary>
    public static class Constants
    {
        public const string EXPORT_NAMESPACE = ImportExportConsts.DataContractExportNamespace;
    }
}
