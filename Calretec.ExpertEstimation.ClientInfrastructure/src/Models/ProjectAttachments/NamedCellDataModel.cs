using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments
{
    /// <summary>
    /// One named cell tagged with its spreadsheet's attachment Id, so cells from several sheets can
    /// be told apart in a flat list.
    /// </summary>
    public class NamedCellDataModel
    {
        public NamedCellDataModel(Guid spreadsheetId, string name, decimal value)
        {
            ParentId = spreadsheetId;
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Project Attachment ID for the spreadsheet associated with the attachment
        /// </summary>
        public Guid ParentId { get; set; }

        /// <summary>
        /// The name of the named cell as defined in the spreadsheet.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The value of the named cell as defined in the spreadsheet.
        /// </summary>
        public decimal Value { get; set; }
    }
}
