/*
 * Base for attributes that place an item on the ribbon. It holds the location group, name, sort
 * order, key tip, tooltip, menu flag and icon settings, and loads the icon image for subclasses.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using System.Windows.Media.Imaging;

public abstract class RibbonItemAttribute : Attribute, IHaveRibbonGroup
{
    /// <summary>
    /// Explicit icon file name; while null, Icon derives one from Name.
    /// </summary>
    private string _icon;

    protected RibbonItemAttribute(RibbonLocationGroup ribbonLocation,
        string name,
        int sortOrder,
        string keyTip,
        string toolTip)
    {
        RibbonLocation = ribbonLocation;
        Name = name;
        SortOrder = sortOrder;
        KeyTip = keyTip;
        ToolTip = toolTip;
        // Large is the default, and subclasses or callers may change it.
        IconSize = IconSize.Large;
    }

    protected RibbonItemAttribute(Type ribbonLocation,
        string name,
        int sortOrder,
        string keyTip,
        string toolTip) : 
        this(
        ribbonLocation == null ? null : (RibbonLocationGroup)Activator.CreateInstance(ribbonLocation), 
        name, 
        sortOrder,
        keyTip,
        toolTip) 
    {}

    public RibbonLocationGroup RibbonLocation { get; set; }
    
    public string Name { get; set; }
    
    public int SortOrder { get; private set; }

    public string KeyTip { get; private set; }

    public string ToolTip { get; set; }

    public bool ShowInMenu { get; set; }

    /// <summary>
    /// Gets or sets the icon file name.
    /// </summary>
    /// <value>The icon.</value>
    public string Icon
    {
        get
        {
            if (_icon != null)
            {
                return _icon;
            }

            // Spaces are stripped after cleaning and ".png" is appended, so if cleaning leaves
            // "Project Details", the result is "ProjectDetails.png".
            return Name.CleanForFileName(' ').Replace(" ", "") + ".png";
        }

        set
        {
            _icon = value;
        }
    }

    public IconSize IconSize { get; set; }

    protected BitmapImage TryLoadBitmapImage()
    {
        BitmapImage icon = null;
        var iconFile = Icon;
        // Icon is never null, so no image is loaded only when Icon was explicitly set to an empty
        // string.
        if (!string.IsNullOrEmpty(iconFile))
        {
            icon = new BitmapImage(Icons.GetUrlFor(IconSize, iconFile));
        }

        return icon;
    }
}
