/*
 * Contract holding the current progress section name and index, set by name.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface IProgressSection
{
    string Section { get; }

    int SectionIndex { get; }

    void SetSection(string section);
}
