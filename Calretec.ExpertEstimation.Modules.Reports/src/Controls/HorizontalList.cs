/*
 * Lays out a list of values side by side as labels inside a report panel. Setting Values calls
 * Layout. Layout rebuilds the labels when their count differs from the value count. It then copies
 * each value's text, or an empty string for a null value, into the label at the same index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Controls;

public class HorizontalList : XRPanel
{
    private IEnumerable _values;

    private const int SpaceBetweenItems = 25;

    [System.ComponentModel.DisplayName("Values")]
    [System.ComponentModel.Bindable(true)]
    [System.ComponentModel.ListBindable(true)]
    [System.ComponentModel.DefaultValue((string)null)]
    public IEnumerable Values
    {
        get => this._values;
        set
        {
            this._values = value;
            this.Layout();
        }
    }

    public void Layout()
    {
        var values = this.Values == null ? new object[0] : this.Values.Cast<object>().ToArray();
        // Labels are re-spaced only when the count changes, so a width change alone leaves their
        // positions as they were.
        if (this.Controls.Count != values.Length)
        {
            ArrangeControls(values.Length);
        }
        for (var i = 0; i < values.Length; i++)
        {
            this.Controls[i].Text = values[i]?.ToString() ?? "";
        }
    }

    void ArrangeControls(int valueCount)
    {
        while (this.Controls.Count > valueCount)
        {
            this.Controls.RemoveAt(this.Controls.Count - 1);
        }

        if (valueCount == 0)
            return;

        while (this.Controls.Count < valueCount)
        {
            var lbl = new XRLabel();
            this.Controls.Add(lbl);
            lbl.Top = 0;
            lbl.Height = this.Height;
            lbl.StylePriority.UseBorders = false;
        }

        var totalSpace = (this.Controls.Count - 1) * SpaceBetweenItems;
        var lastX = 0;
        // Example: a panel 325 wide with three labels leaves 325 - 2*25 = 275, so each label is 91
        // wide after integer division, at Left 0, 116 and 232.
        var controlWidth = (this.Width - totalSpace) / this.Controls.Count;
        foreach (var ctl in this.Controls.Cast<XRControl>())
        {
            ctl.Left = lastX;
            ctl.Width = controlWidth;
            lastX += controlWidth + SpaceBetweenItems;
        }
    }

    /// <summary>
    /// The getter always returns an empty string, while the setter still stores the value on the
    /// base control.
    /// </summary>
    public override string Text
    {
        get => string.Empty;
        set => base.Text = value;
    }
}
