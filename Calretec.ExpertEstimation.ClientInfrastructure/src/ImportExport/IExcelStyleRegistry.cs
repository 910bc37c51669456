using DevExpress.Export.Xl;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// Defines the interface for a service that allows the storage and retrieval of Excel cell styles such that they can be predicted relative to the objects being exported or specially stylled to demarcate an important item in an exported project.
    /// </summary>
    public interface IExcelStyleRegistry
    {
        /// <summary>
        /// Registers a style under a key; without force an existing registration for the same key
        /// is expected to stay.
        /// </summary>
        void Register(string key, ExcelStyle excelStyle, bool force = false);
        /// <summary>
        /// Registers a style for exported objects of the given type, so rows of that type share one
        /// formatting.
        /// </summary>
        void Register(Type type, ExcelStyle excelStyle, bool force = false);
        /// <summary>
        /// Looks up the cell formatting registered under the key.
        /// </summary>
        XlCellFormatting Get(string key);
        XlCellFormatting Get(Type type);
    }
}
