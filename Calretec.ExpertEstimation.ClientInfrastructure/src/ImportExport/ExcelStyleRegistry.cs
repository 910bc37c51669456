/*
 * Keeps a registry of Excel cell formats for export, keyed by string. The keys are either the
 * fixed default-style keys below or a type's simple name. Each ExcelStyle description is turned
 * into an XlCellFormatting at registration time. That step uses BaseFont, so BaseFont must be
 * assigned before Register or Defaults is called. Defaults registers nine standard styles.
 * DefaultRounding rewrites the number formats of the decimal and currency styles that are already
 * registered. Get throws while the registry is empty and returns null for an unknown key.
 */
using DevExpress.Export.Xl;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;

public class ExcelStyleRegistry : IExcelStyleRegistry
{
    /// <summary>
    /// This stays null until a caller assigns it. CreateStyle reads its Name and SchemeStyle, so
    /// registering first would fail.
    /// </summary>
    public XlFont BaseFont { get; set; } = null!;
    private readonly Dictionary<string, XlCellFormatting> _styles = new Dictionary<string, XlCellFormatting>();

    public const string CurrencyKey        = "{FAA98B8F-99B9-4679-8CF9-2E4BF7147FF9}";
    public const string DateKey            = "{76B2CB29-ABF6-4640-8EC7-0E016B08A88A}";
    public const string DecimalKey         = "{805B1582-A5C8-43E3-BE64-CB1E726DFBBA}";
    public const string IntegerKey         = "{C94FDA36-9A9D-4F27-8460-DAE8FF617388}";
    public const string TextKey            = "{081211D2-D29B-4B13-BF59-F16CD677035D}";
    public const string HeaderRowKey       = "{AF64626D-A8BC-4E67-9040-4BB813A6E697}";
    public const string ColumnHeaderRowKey = "{5AE3ADCE-9780-465D-8CA3-FE02E735A31A}";
    public const string FooterRowKey       = "{0A0034D7-CE89-4E99-9802-31A915FE2B87}";
    public const string HiddenRowKey       = "{C13AA722-780A-49DA-B3FF-B2DD3E626888}";

    private int _defaultRounding { get; set; } = 0;
    public int DefaultRounding
    {
        get => _defaultRounding;
        set
        {
            // For example, setting 2 after Defaults changes the decimal style to "#,##0.00" and
            // the currency style to "$#,##0.00". Setting it before Defaults only stores the value,
            // and Defaults then uses it. Values outside 0 to 20 throw and leave the previous value
            // in place.
            if (value < 0 || value > 20)
            {
                throw new ArgumentOutOfRangeException("Rounding must be between than 0 and 20");
            }
            _defaultRounding = value;
            
            if (_styles.TryGetValue(DecimalKey, out var decimalStyle))
                decimalStyle.NumberFormat  = NumberFormat.Number(thousands: true, decimalPlaces: _defaultRounding);
            if (_styles.TryGetValue(CurrencyKey, out var currencyStyle))
                currencyStyle.NumberFormat = NumberFormat.CustomCurrency(thousands: true, decimalPlaces: _defaultRounding);
        }
    }

    public void Register(string key, ExcelStyle excelStyle, bool force = false)
    {
        if (string.IsNullOrWhiteSpace(key))
            throw new ArgumentException("Key cannot be null or empty");
        if (excelStyle == null)
            throw new ArgumentNullException(nameof(excelStyle));
        // A key that is already registered throws unless force is true. With force, the stored
        // formatting is replaced by a newly built one.
        if (_styles.TryGetValue(key, out var _) && !force)
            throw new InvalidOperationException($"Style with key '{key}' is already registered. Use force: true to override.");

        _styles[key] = CreateStyle(excelStyle);
    }

    public void Register(Type type, ExcelStyle excelStyle, bool force = false)
    {
        // Only the simple type name is used, so two types with the same name in different
        // namespaces share one entry.
        Register(type.Name, excelStyle, force);
    }

    [CanBeNull] public XlCellFormatting Get(string key)
    {
        // An empty registry throws here. A registry that has styles returns null for a missing
        // key, which lets the Type overload fall back.
        if (_styles.Count < 1)
            throw new KeyNotFoundException($"No styles defined. Call {nameof(Defaults)} to set default styles.");
        
        return _styles.TryGetValue(key, out var style) ? style : default(XlCellFormatting);
    }

    [CanBeNull] public XlCellFormatting Get(Type type)
    {
        // An unregistered type gets the column header style. If that key is missing too, the
        // result is null.
        return Get(type.Name) ?? Get(ColumnHeaderRowKey);
    }

    private XlCellFormatting CreateStyle(ExcelStyle excelStyle)
    {
        // Only the font name and scheme style come from BaseFont. Bold defaults to false and the
        // colour defaults to automatic.
        var font = new XlFont
        {
            Name = BaseFont.Name,
            SchemeStyle = BaseFont.SchemeStyle,
            Bold = excelStyle.Bold ?? false,
            Color = excelStyle.FontColor ?? XlColor.Auto
        };

        var style = new XlCellFormatting { Font = font };

        if (!string.IsNullOrEmpty(excelStyle.NumberFormat))
            style.NumberFormat = excelStyle.NumberFormat;

        if (excelStyle.FillColor != null)
            style.Fill = XlFill.SolidFill(excelStyle.FillColor);

        if (excelStyle.HorizontalAlignment.HasValue)
        {
            style.Alignment = new XlCellAlignment
            {
                HorizontalAlignment = excelStyle.HorizontalAlignment.Value
            };
        }

        // Wrap text reuses the alignment object created for horizontal alignment when there is
        // one, so both settings survive together.
        if (excelStyle.WrapText.HasValue)
        {
            (style.Alignment ??= new XlCellAlignment()).WrapText = excelStyle.WrapText.Value;
        }

        return style;
    }

    /// <summary>
    /// Every call goes through Register without force, so calling Defaults a second time throws on
    /// the currency key. The currency and decimal formats use the current DefaultRounding.
    /// </summary>
    public void Defaults()
    {
        Register(CurrencyKey, new ExcelStyle
        {
            NumberFormat  = NumberFormat.CustomCurrency(thousands: true, decimalPlaces: DefaultRounding),
            HorizontalAlignment = XlHorizontalAlignment.Right
        });
        Register(DateKey, new ExcelStyle
        {
            NumberFormat  = "yyyy-MM-dd",
            HorizontalAlignment = XlHorizontalAlignment.Center
        });
        Register(DecimalKey, new ExcelStyle
        {
            NumberFormat  = NumberFormat.Number(thousands: true, decimalPlaces: DefaultRounding),
            HorizontalAlignment = XlHorizontalAlignment.Right
        });
        Register(IntegerKey, new ExcelStyle
        {
            NumberFormat  = "0",
            HorizontalAlignment = XlHorizontalAlignment.Right
        });
        Register(TextKey, new ExcelStyle
        {
            HorizontalAlignment = XlHorizontalAlignment.Left
        });
        // The header and footer styles are identical: bold, integer format, light grey fill, left
        // aligned.
        Register(HeaderRowKey, new ExcelStyle()
        {
            Bold = true,
            NumberFormat = "0",
            FillColor = XlColor.FromArgb(232, 232, 232),
            HorizontalAlignment = XlHorizontalAlignment.Left
        });
        Register(ColumnHeaderRowKey, new ExcelStyle()
        {
            Bold = true,
            FillColor = XlColor.FromArgb(192, 230, 245),
            HorizontalAlignment = XlHorizontalAlignment.Left
        });
        Register(FooterRowKey, new ExcelStyle()
        {
            Bold = true,
            NumberFormat = "0",
            FillColor = XlColor.FromArgb(232, 232, 232),
            HorizontalAlignment = XlHorizontalAlignment.Left
        });
        // This style sets a white font and no fill.
        Register(HiddenRowKey, new ExcelStyle()
        {
            Bold = false,
            FontColor = XlColor.FromArgb(255, 255, 255),
            HorizontalAlignment = XlHorizontalAlignment.Left
        });
    }
}
