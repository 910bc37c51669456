using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    /// <summary>
    /// The values to set on one take-off line; only the fields flagged in Fields are applied.
    /// Attributes holds attribute values keyed by attribute id.
    /// </summary>
    public class UpdateTakeOffLineModel
    {
        public Guid Id { get; set; }

        public TakeOffLineFields Fields { get; set; }

        public string Comment { get; set; }

        public string Formula { get; set; }

        public string Define { get; set; }

        public string Unit { get; set; }

        public Dictionary<Guid, decimal?> Attributes { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
