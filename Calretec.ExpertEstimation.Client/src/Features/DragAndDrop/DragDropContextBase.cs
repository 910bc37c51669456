using System;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// State of one drag over or drop: the dragged data, the keys held, and the texts (operation,
    /// source, target, fail reason) the drop hint shows.
    /// </summary>
    public abstract class DragDropContextBase : IDragDropContext
    {
        protected DragDropContextBase(IDataObject data, DragDropKeyStates keyStates)
        {
            Data = data;
            KeyStates = keyStates;
        }

        public string FailReason { get; set; }
        public string DropOperation { get; set; }
        public string SourceData { get; set; }
        public string DropTarget { get; set; }
        public DropPosition DropPosition { get; set; }
        public IDataObject Data { get; set; }
        public Guid? CurrentProjectId { get; set; }
        public IHaveAGrid View { get; set; }
        public DragDropKeyStates KeyStates { get; }
        public bool HasControlKeyPressed => KeyStates.HasFlag(DragDropKeyStates.ControlKey);

        /// <summary>
        /// The dragged data holds the expected format but no data in it.
        /// </summary>
        public static void SetNoDropDataFailure(IDragDropContext context)
        {
            context.FailReason = DragDropCommonResources.NoDropDataFailReason;
            context.SourceData = DragDropCommonResources.NoDropDataSourceData;
        }

        /// <summary>
        /// The dragged data is of a format this target does not take.
        /// </summary>
        public static void SetIncorrectDropData(IDragDropContext context)
        {
            context.DropOperation = DragDropCommonResources.DropNotPossibleDropOperation;
            context.FailReason = DragDropCommonResources.IncorrectDropDataFailReason;
            context.SourceData = DragDropCommonResources.Unknown;
        }
    }
}
