using System;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.Metric
{
    /// <summary>
    /// One row of the metric list. An edit of its name or description is handed to the save
    /// callback of the screen; the model takes the new value only when the save succeeds. The row
    /// shows whether another screen or user holds the metric locked.
    /// </summary>
    public class MetricItemViewModel : PropertyChangedBaseEx, IIdentifiable, ICanBeLocked, IHaveALockRecordId
    {
        private readonly Func<MetricItemViewModel, string, string, bool> _save;

        public MetricItemViewModel(MetricDataModel model, Func<MetricItemViewModel, string, string, bool> save)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            _save = save;
            LockRecordId = model.Id;
        }

        public MetricDataModel Model { get; }

        public Guid Id => Model.Id;

        public string Name
        {
            get => Model.Name;
            set => Update(nameof(Name), value, v => Model.Name = v);
        }

        public string Description
        {
            get => Model.Description;
            set => Update(nameof(Description), value, v => Model.Description = v);
        }

        public decimal? Minimum => Model.Minimum;

        public decimal? Maximum => Model.Maximum;

        public Calretec.ExpertEstimation.Enums.Metrics.MetricResultType ResultType => Model.ResultType;

        public decimal? Result => Model.Result;

        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public Guid LockRecordId { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;

        public void SetLockRecordId(Guid lockRecordId) => LockRecordId = lockRecordId;

        private void Update(string propertyName, string value, Action<string> apply)
        {
            if (_save == null || _save(this, propertyName, value))
            {
                apply(value);
            }

            NotifyOfPropertyChange(propertyName);
        }
    }
}
