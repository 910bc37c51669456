using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Calretec.ProductSelector.Core.Extensions;

public static class EnumExtensions
{
  /// <summary>
  /// Returns the DescriptionAttribute text, or the member name when there is none.
  /// </summary>
  public static string GetEnumDescription(this Enum value)
  {
    // Needs a value that matches a single named member; for a combined or undefined value GetField
    // returns null.
    FieldInfo fi = value.GetType().GetField(value.ToString());

    return ((DescriptionAttribute)fi.GetCustomAttribute(typeof(DescriptionAttribute)))?.Description ?? fi.Name;
  }

  public static List<string> GetAllEnumDescriptions<TEnum>()
    where TEnum : Enum

  {
    // Public static fields are the enum members, so the backing value field is left out; the list
    // follows declaration order.
    return typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                      .Select(f => f.GetCustomAttribute<DescriptionAttribute>()?.Description ?? f.Name)
                      .ToList();
  }

  /// <summary>
  /// Retrieves the corresponding enum value based on its description.
  /// </summary>
  /// <param name="description">Text description that is contained within a DescriptionAttribute</param>
  /// <exception cref="ArgumentException"></exception>
  public static T GetEnumValueFromDescription<T>(
    string description
  ) where T : Enum
  {
    // Iterate through all enum fields in T
    foreach (FieldInfo field in typeof(T).GetFields())
    {
      // Check if the field has the description attribute

      if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
      {
        // Check if the description matches and return the corresponding enum value
        if (attribute.Description == description)
          return (T)field.GetValue(null);
      }
    }

    // Throw an exception if no matching enum value is found
    throw new ArgumentException("No enum value found for description: " + description, nameof(description));
  }
}
