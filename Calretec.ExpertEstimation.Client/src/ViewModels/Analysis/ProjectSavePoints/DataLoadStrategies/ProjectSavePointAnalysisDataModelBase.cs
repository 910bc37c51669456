using System.Collections.Generic;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    /// <summary>
    /// One row of the save point analysis grid (such as Project Total or one metric): a value per
    /// save point, keyed by the save point's column name.
    /// </summary>
    public abstract class ProjectSavePointAnalysisDataModelBase : PropertyChangedBase
    {
        private IDictionary<string, object> _savePointData = new Dictionary<string, object>();
        private string _displayName;

        public string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                NotifyOfPropertyChange();
            }
        }

        public IReadOnlyDictionary<string, object> SavePointData => new Dictionary<string, object>(_savePointData);

        /// <summary>
        /// The value of one save point column; null where the save point has none.
        /// </summary>
        public object this[string columnName] => _savePointData.TryGetValue(columnName, out var value) ? value : null;

        public void SetSavePointData<T>(IDictionary<string, T> data)
        {
            _savePointData = new Dictionary<string, object>();
            foreach (var item in data)
            {
                _savePointData[item.Key] = item.Value;
            }

            NotifyOfPropertyChange(nameof(SavePointData));
            NotifyOfPropertyChange("Item[]");
        }
    }
}
