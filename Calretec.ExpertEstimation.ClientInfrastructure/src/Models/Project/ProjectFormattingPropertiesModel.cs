/*
 * Holds a project's display formatting choices for binding. Each ProjectFormattingElement pairs a
 * formatting element with an override flag and an optional colour.
 * ProjectFormattingPropertiesModel exposes the array of them and raises a change notification only
 * when a different array is assigned.
 */
using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;

using Color = System.Windows.Media.Color;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Project;

public class ProjectFormattingElement
{
	public FormattingElement ElementName { get; set; }
	public bool Override { get; set; }
	public Color? Color { get; set; }
}

public class ProjectFormattingPropertiesModel : ValidatedModelBase
{
	private ProjectFormattingElement[] _formattingElements;

	public ProjectFormattingElement[] FormattingElements
	{
		get => _formattingElements;
		set
		{
			// Equals on two arrays compares references. Assigning the same array instance is
			// ignored, while a new array with identical contents still notifies. Editing elements
			// inside the current array raises nothing.
			if( Equals( _formattingElements, value ) )
				return;
			_formattingElements = value;
			NotifyOfPropertyChange( nameof( FormattingElements ) );
		}
	}
}
