using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport
{
    /// <summary>
    /// The write commands of one worksheet, in the order they run.
    /// </summary>
    public class WorksheetCommands
    {
        public WorksheetCommands(string worksheetName, IEnumerable<IWriteCommand> commands)
        {
            WorksheetName = worksheetName;
            Commands = new List<IWriteCommand>(commands ?? new IWriteCommand[0]);
        }

        public string WorksheetName { get; }

        public IList<IWriteCommand> Commands { get; }
    }
}
