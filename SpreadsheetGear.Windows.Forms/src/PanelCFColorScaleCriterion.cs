/*
 * A Windows Forms panel that edits one criterion of a colour-scale conditional format: minimum,
 * midpoint or maximum, chosen by the position given at construction. The constructor builds the
 * controls, fills the type combo with the list for that position and binds the value box. 鮺 copies
 * the stored criterion into the controls. 鰓 turns an edit in the colour picker, value box or type
 * combo into a CriterionCommand run through ExecuteCommand, and 鱬 refuses an empty value.
 * GetCriterionIndex maps the position to a stored index; when it gives -1, loading and updating do
 * nothing.
 */
using ꌛ;
using 匍;
using static 匞;
using 冻;
using 击;
using 厌;
using 厹;
using 扃;
using 掯;
using 昆;
using 秊;
using 罀;
using 聀;
using 苐;
using 蕣.襭;
using 觰.蓄;
using 谠.覸.__n69a56b7e;
using 賴;
using 钭;
using 钻.誯;
using 閔;
using 陱;
using 㒂;
using 㔅;
using 㗁;
using 㩁;
using 䊩;
using 䤋;
using 䥞;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Charts.Renderers;
using SpreadsheetGear.Collections.Generic;
using SpreadsheetGear.Commands;
using SpreadsheetGear.CustomFunctions;
using SpreadsheetGear.Deployment;
using SpreadsheetGear.Diagrams.Charts;
using SpreadsheetGear.Dialogs;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Drawing.Display;
using SpreadsheetGear.EMF;
using SpreadsheetGear.Formatting;
using SpreadsheetGear.Functions;
using SpreadsheetGear.Geometry;
using SpreadsheetGear.HtmlRendering;
using SpreadsheetGear.Interfaces;
using SpreadsheetGear.Odf;
using SpreadsheetGear.Rendering;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Shapes.Geometry;
using SpreadsheetGear.Shapes.VML;
using SpreadsheetGear.Windows;
using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Windows.Forms;
using SpreadsheetGear.Windows.Printing;
using SpreadsheetGear.Xaml;
using SpreadsheetGear.Xaml.NumberFormatControl;
using SpreadsheetGear.Xps;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using static 匍.屭;
using static 击.__n0da1f5c13e95f5d2;
using static 觰.__nffa4be3189efb4fb;
using static 觰.蓄.__nffa4be3189efb4fb;
using static 觰.蓄.__nffa4be3189efb4fb.扃;
using static 冻.__n67b2eb72b17853bf;
using static 冻.__n67b2eb72b17853bf.__n42e5bb1e779e785c;
using static 冻.__n67b2eb72b17853bf.__n42e5bb1e779e785c.__nac9c0c32311bb0b7;
using static 览.扃350.__n7f25836669a72ae325f00e8b.__nc45d35926db3fd1c44b0ae71;
using static 觰.蓄.__nffa4be3189efb4fb.扃.噓;
using static 谠.覸.__n69a56b7e.䭃.擠;
using static 钻.誯.䭃;
using static 钻.誯.䭃.扃;
using static 钻.誯.䭃.擠;
using static 钻.誯.䭃.擠.替;
using static 钻.誯.䭃.擠.替.玡;
using static 钻.誯.䭃.擠.替.玡.䒘;
using static 䊩.䭃;

#nullable enable
#pragma warning disable 105, 162, 219, 414
internal partial class PanelCFColorScaleCriterion : PanelBase {
    /// <summary>
    /// Source of the format condition, colour scale and scale tag used by the Get helpers; the
    /// parameterless constructor passes null here.
    /// </summary>
    private ColorScaleRuleHost host;
    /// <summary>
    /// Panel position from 0 to 2, fixed at construction; it is not always the stored criterion
    /// index, which GetCriterionIndex derives from it.
    /// </summary>
    private int criterionIndex;
    private ControlBinding valueBinding;
    private IContainer? components;
    private TableLayoutPanel tableLayoutPanelMain;
    private TextBox textBoxValue;
    private ComboBox comboBoxValueType;
    private Label labelCriterion;
    private ColorSwatchSource colorPickerFormatColor;
    /// <summary>
    /// Gives a minimum panel with a null host and a null context for the base.
    /// </summary>
    public PanelCFColorScaleCriterion() : this((ColorScaleRuleHost)null, 0) {}
    internal PanelCFColorScaleCriterion(ColorScaleRuleHost host, int index) : base(host?.GetContext()) {
        this.host = host;
        criterionIndex = index;
        InitializeComponent();
        鬈();
        labelCriterion.Text = GetLabelText();
        // The combo items come from the same list that GetSelectedValueType later searches by
        // text, so both use GetValueTypes for this position.
        艙.aah(comboBoxValueType, 艙.aac(GetValueTypes()));
        // The drop-down shows every value type without scrolling.
        SetMaxDropDownItems(comboBoxValueType, GetValueTypes().Length);
        // The binding is created after the combo is filled and the layout is built, so it wraps
        // the finished text box.
        valueBinding = (CreateBinding(textBoxValue, true));
    }
    internal override void 魡() {
        // Disabling the whole panel leaves the value box's own Enabled flag as it last was.
        Enabled = GetActiveValidator().㾦();
        // The value box state is only updated while the panel is enabled.
        if (Enabled) UpdateValueEnabled();
    }
    internal override void 鮺() {
        if (!HasCriterion()) return;
        // Loads type, colour and value from the stored criterion in that order.
        艙.aac(comboBoxValueType, 艙.aah(GetCriterion().Type), true);
        艙.aac(colorPickerFormatColor, GetCriterion().FormatColor, GetWorkbook());
        // The value text is formatted with the document options, so the number display follows
        // those settings.
        艙.aac(valueBinding, 艙.aac(GetDocumentOptions(), GetCriterion()));
    }
    internal override void 鰓(object? A_0) {
        if (!HasCriterion()) return;
        // Stays null unless one of the three editing controls raised the change.
        Command? co = null;
        // For any other sender co stays null and is still passed to ExecuteCommand.
        if (A_0 == colorPickerFormatColor || A_0 == textBoxValue || A_0 == comboBoxValueType) {
            // The command is built from the validator's set, the current condition and the stored
            // index, not the panel position.
            var set = GetActiveValidator().__n26105a95c99d4febb64daa02();
            IFormatCondition cf = GetFormatCondition();
            // For kind 统.近 the maximum panel passes 1 here, so the command updates entry 1 of the
            // collection.
            int i = GetCriterionIndex();
            CriterionCommand usc = new(set, cf, i);
            // Only the edited property is set on the command: the swatch outline colour, the
            // parsed text, or the chosen type.
            if (A_0 == colorPickerFormatColor)
                usc.__nd3d5aef8d9089b9a45e08a37(colorPickerFormatColor.Outline);
            else if (A_0 == textBoxValue)
                usc.__nd3d5aef8d9089b9a45e08a37(艙.aac(GetDocumentOptions(), textBoxValue, GetSelectedValueType()));
            else if (A_0 == comboBoxValueType)
                usc.__nd3d5aef8d9089b9a45e08a37(GetSelectedValueType());
            co = usc;
        }
        // 鸩 runs only when ExecuteCommand reports false.
        if (!ExecuteCommand(co)) 鸩();
    }
    internal override bool 鱬(object? A_0) {
        // An empty value box is rejected; every other sender and text passes.
        if (A_0 == textBoxValue && String.IsNullOrEmpty(textBoxValue.Text)) return false;
        return true;
    }
    private ConditionValueTypes[] GetValueTypes() {
        // Panel position 0 is minimum, 1 midpoint and 2 maximum; any other index falls back to the
        // minimum list.
        switch (criterionIndex) {
            case 1: return 艙.ConditionValueColorScaleMidTypesList;
            case 2: return 艙.ConditionValueColorScaleMaxTypesList;
        }
        // Index 0 and any unexpected index both end here.
        return 艙.ConditionValueColorScaleMinTypesList;
    }
    private int GetCriterionIndex() {
        // For kind 统.近 the collection has no midpoint entry: the midpoint panel maps to -1 and the
        // maximum panel reads entry 1. Every other case uses the panel position as the stored
        // index.
        if (GetColorScaleKind() == 统.近) {
            if (criterionIndex == 1) return -1;
            if (criterionIndex == 2) return 1;
        }
        // Example: with a three-colour kind, panel 2 reads entry 2; with 统.近 it reads entry 1.
        return criterionIndex;
    }
    /// <summary>
    /// -1 means this panel has no backing criterion, so 鮺 and 鰓 return early rather than index
    /// ColorScaleCriteria with -1.
    /// </summary>
    private bool HasCriterion() => GetCriterionIndex() != -1;
    /// <summary>
    /// The ampersand marks the access key; each position uses a different letter, so the three
    /// labels can appear together.
    /// </summary>
    private string GetLabelText() {
        switch (criterionIndex) {
            case 1: return "Mi&dpoint:";
            case 2: return "M&aximum:";
        }
        return "M&inimum:";
    }
    private IFormatCondition GetFormatCondition() => host.bia();
    private IColorScale GetColorScale() => host.bib();
    private dynamic GetColorScaleTag() => host.bic();
    /// <summary>
    /// Callers check HasCriterion first, because this indexes directly with GetCriterionIndex.
    /// </summary>
    private IColorScaleCriterion GetCriterion() => GetColorScale().ColorScaleCriteria[GetCriterionIndex()];
    /// <summary>
    /// The tag is dynamic, so this member call is resolved at run time, and its result is cast to
    /// 统.
    /// </summary>
    private 统 GetColorScaleKind() => (统)GetColorScaleTag().__n21c46a61a5a1bff62d72788a();
    /// <summary>
    /// The type is found by the combo's displayed text, so the item texts must match entries of the
    /// list for this position.
    /// </summary>
    private ConditionValueTypes GetSelectedValueType() => 艙.aac(GetValueTypes(), comboBoxValueType.Text);
    private IWorkbook? GetWorkbook() {
        // Null when the validator's 㡙 check fails; the colour picker then gets no workbook.
        if (!GetActiveValidator().㡙()) return null;
        // Reached only after 㡙 succeeds, so the validator's active object is read only in that
        // case.
        return GetActiveValidator().__nbc0b6466571a030ee443aeda().Workbook;
    }
    private void UpdateValueEnabled() {
        Boolean b = true;
        // Read from the combo's current text, so this reflects the latest selection before any
        // command runs.
        ConditionValueTypes t = GetSelectedValueType();
        // Lowest and highest value take no number, so the value box is disabled for them.
        if (t == ConditionValueTypes.LowestValue || 
            t == ConditionValueTypes.HighestValue) b = false;
        // Assigns only on a real change.
        if (textBoxValue.Enabled != b) textBoxValue.Enabled = b;
    }
    private void comboBoxValueType_SelectedIndexChanged(object? A_0, EventArgs? A_1) {
        // Both handlers pass the sender on, so RefreshValue can tell which control raised the
        // change.
        RefreshValue(A_0);
    }
    private void colorPickerFormatColor_Changed(object? A_0, EventArgs? A_1) {
        RefreshValue(A_0);
    }
    protected override void Dispose(bool disposing) {
        // components is only created by designer code that needs it; a null value is skipped.
        if (disposing && (components != null))
            components.Dispose();
        // Runs whether or not disposing is true, so base cleanup always happens.
        base.Dispose(disposing);
    }
    /// <summary>
    /// Columns 2 and 4 and row 0 are 5-pixel spacers; the label text set here is replaced by the
    /// constructor.
    /// </summary>
    private void InitializeComponent() {
        this.tableLayoutPanelMain = new TableLayoutPanel();
        this.textBoxValue = new TextBox();
        this.comboBoxValueType = new ComboBox();
        this.labelCriterion = new Label();
        this.colorPickerFormatColor = new ColorSwatchSource();
        this.tableLayoutPanelMain.SuspendLayout();
        base.SuspendLayout();
        this.tableLayoutPanelMain.AutoSize = true;
        this.tableLayoutPanelMain.ColumnCount = 6;
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMain.Controls.Add(this.textBoxValue, 3, 1);
        this.tableLayoutPanelMain.Controls.Add(this.comboBoxValueType, 5, 1);
        this.tableLayoutPanelMain.Controls.Add(this.labelCriterion, 0, 1);
        this.tableLayoutPanelMain.Controls.Add(this.colorPickerFormatColor, 1, 1);
        this.tableLayoutPanelMain.Dock = DockStyle.Top;
        this.tableLayoutPanelMain.Location = new Point(0, 0);
        this.tableLayoutPanelMain.Margin = new Padding(5, 0, 0, 0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.RowCount = 2;
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.Size = new Size(480, 32);
        this.tableLayoutPanelMain.TabIndex = 0;
        this.textBoxValue.Dock = DockStyle.Fill;
        this.textBoxValue.Location = new Point(172, 8);
        this.textBoxValue.Name = "textBoxValue";
        this.textBoxValue.Size = new Size(194, 20);
        this.textBoxValue.TabIndex = 2;
        this.comboBoxValueType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxValueType.FormattingEnabled = true;
        this.comboBoxValueType.Location = new Point(377, 8);
        this.comboBoxValueType.Name = "comboBoxValueType";
        this.comboBoxValueType.Size = new Size(100, 21);
        this.comboBoxValueType.TabIndex = 3;
        this.comboBoxValueType.SelectedIndexChanged += new EventHandler(this.comboBoxValueType_SelectedIndexChanged);
        this.labelCriterion.Anchor = AnchorStyles.Left;
        this.labelCriterion.AutoSize = true;
        this.labelCriterion.Location = new Point(3, 12);
        this.labelCriterion.Name = "labelCriterion";
        this.labelCriterion.Size = new Size(54, 13);
        this.labelCriterion.TabIndex = 0;
        this.labelCriterion.Text = "M&aximum:";
        this.colorPickerFormatColor.Dock = DockStyle.Fill;
        this.colorPickerFormatColor.Location = new Point(67, 8);
        this.colorPickerFormatColor.Name = "colorPickerFormatColor";
        this.colorPickerFormatColor.Size = new Size(94, 21);
        this.colorPickerFormatColor.TabIndex = 1;
        this.colorPickerFormatColor.nm(new EventHandler(this.colorPickerFormatColor_Changed));
        base.AutoScaleDimensions = new SizeF(6F, 13F);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        base.Controls.Add(this.tableLayoutPanelMain);
        base.Margin = new Padding(0);
        base.Name = "PanelCFColorScaleCriterion";
        base.Size = new Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
