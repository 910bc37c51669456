/*
 * Forms a tree of named validation results, one result per node. AddChild links a child and sets
 * its Parent. IsValid is checked recursively over all descendants. ToString prints the tree
 * indented by depth, and ToValidationResult collects every node's errors into one flat result,
 * walking depth-first.
 */
using FluentValidation.Results;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;

public class ValidationResultNode
{
    public string Name { get; }
    public ValidationResult ValidationResult { get; private set; }
    public ValidationResultNode Parent { get; private set; }
    public IList<ValidationResultNode> Children { get; } = new List<ValidationResultNode>();
    public bool IsComposite => Children.Count > 0;
    /// <summary>
    /// A node with a null result counts as having no errors. Because the check includes every
    /// child, any invalid descendant makes all of its ancestors invalid.
    /// </summary>
    public bool IsValid => (ValidationResult?.Errors.Count ?? 0) == 0 && Children.All(c => c.IsValid);

    protected ValidationResultNode(string name, ValidationResult result = null)
    {
        Name = name;
        ValidationResult = result ?? new ValidationResult();
    }

    public void AddChild(ValidationResultNode child)
    {
        // Parent is overwritten each time, so a child added under two nodes appears in both lists
        // but points only to the last one.
        child.Parent = this;
        Children.Add(child);
    }

    public void AddError(string propertyName, string errorMessage)
    {
        AddError(new ValidationFailure(propertyName, errorMessage));
    }

    public void AddError(ValidationFailure validationFailure)
    {
        ValidationResult.Errors.Add(validationFailure);
    }

    public void AddErrors(IEnumerable<ValidationFailure> validationFailure)
    {
        ValidationResult.Errors.AddRange(validationFailure);
    }

    public override string ToString()
    {
        return ToString(0);
    }

    private string ToString(int indentLevel)
    {
        // Each level adds two spaces. For example, a grandchild with two errors prints as "    -
        // Name [Errors: a, b]" followed by a newline.
        var indent = new string(' ', indentLevel * 2);
        var errorDetails = ValidationResult.Errors.Any()
            ? " [Errors: " + string.Join(", ", ValidationResult.Errors.Select(e => e.ErrorMessage)) + "]"
            : "";

        var result = $"{indent}- {Name}{errorDetails}\n";
        foreach (var child in Children)
        {
            result += child.ToString(indentLevel + 1);
        }
        return result;
    }

    public bool IsValidBranch()
    {
        // IsValid already checks every descendant, so this gives the same answer.
        return IsValid && Children.All(c => c.IsValidBranch());
    }

    public ValidationResult ToValidationResult(ValidationResult validationResult = null)
    {
        if (validationResult == null)
        {
            validationResult = new ValidationResult();
        }

        // The node's own errors go in before its children's, so the final order is pre-order
        // depth-first. The instance passed in is filled and returned.
        validationResult.Errors.AddRange(ValidationResult.Errors);
        foreach (var child in Children)
        {
            child.ToValidationResult(validationResult);
        }

        return validationResult;
    }

    public static ValidationResultNode Error(string name, string errorMessage)
    {
        // The node name also serves as the property name of the single failure.
        var result = new ValidationResult(new[] { new ValidationFailure(name, errorMessage) });
        return new ValidationResultNode(name, result);
    }

    public static ValidationResultNode Empty(string name)
    {
        return new ValidationResultNode(name);
    }
}
