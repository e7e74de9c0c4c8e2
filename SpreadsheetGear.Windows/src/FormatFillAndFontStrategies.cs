/*
 * Builds the commands behind the format-fill, format-font and cell-interior actions, and tracks
 * and rewrites the hyperlink of a selected range. Each abstract strategy keeps only an owner and
 * reaches the command manager through the owner's 㙃(), then that manager's ActiveValidator, to ask
 * what is selected and what may be changed. Chart, shape, cell and conditional-format subclasses
 * each say whether their target is available and permitted, expose its current fill, font or
 * interior, and build a command together with the changes object taken from that command.
 * FillChanges and FontChanges record which parts were set, using bit flags, and later write only
 * those parts onto an IFillFormat or IFont. HyperlinkState snapshots the hyperlink fields of the
 * selected range, reports whether they changed, and can replace the hyperlinks in a range while
 * keeping its formats.
 */
using Scg = System.Collections.Generic;
using Srec = System.Runtime.CompilerServices;

internal abstract partial class 哎 {
    protected 哎()
    {
    }

    /// <summary>
    /// Base for fill formatting. A subclass decides from the current selection whether a fill can
    /// be read and edited, reports the current fill through 䗛, and builds the command and
    /// FillChanges pair through 䖂.
    /// </summary>
    internal abstract class FillStrategy
    {
        /// <summary>
        /// The only state in the base class; del(), dem() and den() all start from it.
        /// </summary>
        private 爂 owner;

        [Srec.SpecialName]
        internal 㞚 del()
        {
            // Nothing is cached, so each call goes back through den() and dem() to the command
            // manager and reads ActiveValidator again.
            return dem().ActiveValidator;
        }

        /// <summary>
        /// The chart override returns whether a chart format was found; the shape override checks
        /// for a shape selection and bit 512 of akw().
        /// </summary>
        [Srec.SpecialName]
        internal abstract bool 䑷();

        /// <summary>
        /// Defaults to false; only ChartFillStrategy overrides it, to return true.
        /// </summary>
        [Srec.SpecialName]
        internal virtual bool 䐞()
        {
            return false;
        }

        /// <summary>
        /// Chart override requires the validator's 䝌() and a chart format; shape override defers
        /// wholly to the validator's 㻴().
        /// </summary>
        [Srec.SpecialName]
        internal abstract bool 䓐();

        [Srec.SpecialName]
        internal SpreadsheetGear.Commands.CommandManager dem()
        {
            return den().㙃();
        }

        /// <summary>
        /// Defaults to false; the chart override returns true, and the shape override returns true
        /// only for four shape types.
        /// </summary>
        [Srec.SpecialName]
        internal virtual bool 䔩()
        {
            return false;
        }

        [Srec.SpecialName]
        internal 爂 den()
        {
            return owner;
        }

        /// <summary>
        /// The FillChanges is obtained from the command just built, not created separately, so both
        /// outputs belong to one operation.
        /// </summary>
        internal abstract void 䖂(out SpreadsheetGear.Commands.Command command, out 哎.FillChanges fillChanges);

        /// <summary>
        /// isDefined is false when the fill's type or visibility is not defined; isAutomatic comes
        /// from the chart format, and shapes report false.
        /// </summary>
        internal abstract void 䗛(out SpreadsheetGear.Shapes.IFillFormat fill, out bool isAutomatic, out bool isDefined);

        internal FillStrategy(爂 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Fill strategy for a chart element: formatSource picks the element's IChartFormat out of
        /// the chart that the validator reports as selected.
        /// </summary>
        internal class ChartFillStrategy : 哎.FillStrategy
        {
            /// <summary>
            /// Used through ⶒ(chart) to get the element's format; it is fixed at construction and
            /// chart lookup happens on every call.
            /// </summary>
            private 힓 formatSource;

            [Srec.SpecialName]
            internal override bool 䐞()
            {
                return true;
            }

            [Srec.SpecialName]
            internal override bool 䑷()
            {
                return HasChartFormat();
            }

            [Srec.SpecialName]
            internal override bool 䓐()
            {
                // && short-circuits, so when 䝌() is false the chart format is never looked up.
                return del().䝌() && this.䑷();
            }

            [Srec.SpecialName]
            private SpreadsheetGear.Charts.IChartFormat GetChartFormat()
            {
                // With no chart selected this returns null without consulting formatSource, which
                // makes 䑷 false.
                if (!IsChartSelected())
                {
                    return null;
                }
                return formatSource.ⶒ(GetChart());
            }

            [Srec.SpecialName]
            internal override bool 䔩()
            {
                return true;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.Charts.IChart GetChart()
            {
                return del().䰪();
            }

            [Srec.SpecialName]
            private bool HasChartFormat()
            {
                return GetChartFormat() != null;
            }

            [Srec.SpecialName]
            private bool IsChartSelected()
            {
                return del().㯓();
            }

            internal override void 䖂(out SpreadsheetGear.Commands.Command command, out 哎.FillChanges fillChanges)
            {
                㟳.be chartCommand = new 㟳.be(GetChart(), GetChartFormat());
                command = chartCommand;
                fillChanges = chartCommand.atw();
            }

            internal override void 䗛(out SpreadsheetGear.Shapes.IFillFormat fill, out bool isAutomatic, out bool isDefined)
            {
                // There is no null check: with no chart selected chartFormat is null and reading
                // Fill throws a NullReferenceException, so this relies on 䑷 having returned true.
                SpreadsheetGear.Charts.IChartFormat chartFormat = GetChartFormat();
                fill = chartFormat.Fill;
                bool defined;
                // Formats of the __nd4fe… type report both the automatic and the defined state;
                // any other format is cast to 뱵, taken as defined, and a format that is neither
                // throws InvalidCastException at that cast.
                if (chartFormat is 뱵.__nd4fe012e34da90638e4e5613)
                {
                    뱵.__nd4fe012e34da90638e4e5613 formatImpl = (뱵.__nd4fe012e34da90638e4e5613)chartFormat;
                    isAutomatic = formatImpl.__n9139585261fde91a8abefa0e();
                    defined = formatImpl.__n3dbd8a0ced0f8fcadc81d608();
                }
                else
                {
                    isAutomatic = ((뱵)chartFormat).__nc4a40ea8fe35627476f7f8cb();
                    defined = true;
                }
                // All three must hold; for example defined true, TypeDefined true and
                // VisibleDefined false gives isDefined false.
                isDefined = defined && fill.TypeDefined && fill.VisibleDefined;
            }

            internal ChartFillStrategy(爂 owner, 힓 formatSource) : base(owner) => this.formatSource = formatSource;

            /// <summary>
            /// Builds the format source from a chart element through 힓.__nd4fe…(element) and then
            /// chains to the main constructor.
            /// </summary>
            internal ChartFillStrategy(爂 owner, 쿭 element) : this(owner, 힓.__nd4fe012e34da90638e4e5613(element))
            {
            }
        }

        /// <summary>
        /// Fill strategy for the selected shape range.
        /// </summary>
        internal class ShapeFillStrategy : 哎.FillStrategy
        {
            internal ShapeFillStrategy(爂 owner) : base(owner)
            {
            }

            [Srec.SpecialName]
            private bool IsShapeSelected()
            {
                return del().㥤();
            }

            [Srec.SpecialName]
            internal override bool 䑷()
            {
                // Needs a shape selection and bit 512 set in akw(); for example 514 passes (514 &
                // 512 = 512) while 511 fails.
                return IsShapeSelected() && ((int)del().akw() & 512) != 0;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.Shapes.IShapeRange GetShapeRange()
            {
                // The validator's akx() result goes through 韴.__nd3d5… before it is used as an
                // IShapeRange.
                return 韴.__nd3d5aef8d9089b9a45e08a37(del().akx());
            }

            [Srec.SpecialName]
            internal override bool 䓐()
            {
                // Only the validator's 㻴() decides; 䑷 is not consulted here.
                return del().㻴();
            }

            [Srec.SpecialName]
            internal override bool 䔩()
            {
                // False when nothing is selected; otherwise true only for AutoShape, Comment,
                // TextBox or FreeForm, and every other ShapeType gives false.
                if (IsShapeSelected())
                {
                    SpreadsheetGear.Shapes.ShapeType type = GetShapeRange().ShapeType;
                    if (type == SpreadsheetGear.Shapes.ShapeType.AutoShape || type == SpreadsheetGear.Shapes.ShapeType.Comment || type == SpreadsheetGear.Shapes.ShapeType.TextBox || type == SpreadsheetGear.Shapes.ShapeType.FreeForm)
                    {
                        return true;
                    }
                }
                return false;
            }

            internal override void 䖂(out SpreadsheetGear.Commands.Command command, out 哎.FillChanges fillChanges)
            {
                㥗.dv shapeCommand = new 㥗.dv(GetShapeRange());
                command = shapeCommand;
                fillChanges = shapeCommand.bkh();
            }

            internal override void 䗛(out SpreadsheetGear.Shapes.IFillFormat fill, out bool isAutomatic, out bool isDefined)
            {
                SpreadsheetGear.Shapes.IShapeRange shapeRange = GetShapeRange();
                fill = shapeRange.Fill;
                // Shape fills are never reported as automatic here.
                isAutomatic = false;
                isDefined = fill.TypeDefined && fill.VisibleDefined;
            }
        }
    }

    internal partial class FillChanges
    {
        /// <summary>
        /// Which kind of fill dfj(IFillFormat) applies; Unchanged and Automatic have no case there,
        /// so they leave the fill alone.
        /// </summary>
        private 樐 fillKind;
        /// <summary>
        /// Bit set that gates the optional values: colour, angle, direction, position, style and
        /// transparency.
        /// </summary>
        private 楞 changedParts;
        /// <summary>
        /// Shared: the solid-fill overload stores the fill transparency here, and the stop overload
        /// stores the stop transparency.
        /// </summary>
        private double transparency;
        /// <summary>
        /// Read only when fillKind is Gradient; selects the gradient operation to perform.
        /// </summary>
        private 榷 gradientAction;
        private SpreadsheetGear.Shapes.PresetGradientType presetGradient;
        /// <summary>
        /// Target stop for DeleteStop, InsertStop and UpdateStop.
        /// </summary>
        private int stopIndex;
        private double stopPosition;
        private double gradientAngle;

        /// <summary>
        /// Starting from Unchanged with no parts means applying an untouched instance does nothing.
        /// </summary>
        internal FillChanges()
        {
            fillKind = 樐.Unchanged;
            changedParts = 楞.None;
        }

        [Srec.SpecialName]
        internal string dfh()
        {
            return "Format Fill";
        }

        [Srec.SpecialName]
        internal bool dfi()
        {
            // True only after dfk() has been the last kind setter called.
            return fillKind == 樐.Automatic;
        }

        /// <summary>
        /// Applies the recorded change to fillFormat according to fillKind and, inside a kind, only
        /// the parts flagged in changedParts.
        /// </summary>
        internal void dfj(SpreadsheetGear.Shapes.IFillFormat fillFormat)
        {
            // The cast runs before the switch, so a fill that is not a Ẓ throws
            // InvalidCastException even for NoFill or Solid.
            Ẓ fillFormat2Impl = (Ẓ)fillFormat;
            switch (fillKind)
            {
            case 樐.NoFill:
                fillFormat.Visible = false;
                break;
            case 樐.Gradient:
            {
                榷 action = gradientAction;
                switch (action)
                {
                // Only flagged settings are written; with changedParts = Angle | Style the angle
                // and style change and the direction stays as it was.
                case 榷.UpdateSettings:
                    if (HasAngle())
                    {
                        fillFormat2Impl.쁈(gradientAngle);
                    }
                    if (HasDirection())
                    {
                        fillFormat2Impl.쉞(dfc);
                    }
                    if (HasStyle())
                    {
                        fillFormat2Impl.셓(dfb);
                    }
                    break;
                case 榷.Reset:
                    fillFormat2Impl.쌐();
                    break;
                // Sets style, direction, angle and the stop list dfd in one call; the overload
                // that records Custom passes 楞.None, so nothing here is gated by flags.
                case 榷.Custom:
                    fillFormat2Impl.슷(dfb, dfc, gradientAngle, dfd);
                    break;
                case 榷.Preset:
                    fillFormat2Impl.썩(presetGradient);
                    break;
                case 榷.DeleteStop:
                    fillFormat.GradientStops.Delete(stopIndex);
                    break;
                // InsertStop first adds a stop at stopIndex with SystemColors.Window as its colour
                // and then shares the update path, so the flagged position, colour and
                // transparency land on the new stop; UpdateStop only edits the existing one.
                case 榷.InsertStop:
                case 榷.UpdateStop:
                    SpreadsheetGear.Shapes.IGradientStops gradientStops = fillFormat.GradientStops;
                    if (gradientAction == 榷.InsertStop)
                    {
                        gradientStops.InsertAt(stopIndex, SpreadsheetGear.SystemColors.Window, (float)stopPosition);
                    }
                    // Indexed after any insert, so for InsertStop this is the stop just added.
                    SpreadsheetGear.Shapes.IGradientStop gradientStop = gradientStops[stopIndex];
                    if (HasPosition())
                    {
                        gradientStop.Position = (float)stopPosition;
                    }
                    if (HasColor())
                    {
                        ((__n9751e458f18fc0b93525a7e5)gradientStop.Color).뾖(dex);
                    }
                    if (HasTransparency())
                    {
                        gradientStop.Transparency = (float)transparency;
                    }
                    break;
                }
                break;
            }
            case 樐.Solid:
            {
                // Solid() runs even when no part is flagged, so the fill becomes solid; colour and
                // transparency change only when their flags are set.
                fillFormat.Solid();
                if (HasColor())
                {
                    ((__n9751e458f18fc0b93525a7e5)fillFormat.ForeColor).뾖(dex);
                }
                if (HasTransparency())
                {
                    fillFormat.Transparency = transparency;
                }
                break;
            }
            }
        }

        /// <summary>
        /// Marks the change as automatic and clears the part flags.
        /// </summary>
        internal void dfk()
        {
            fillKind = 樐.Automatic;
            changedParts = 楞.None;
        }

        /// <summary>
        /// Marks the change as no fill; applying it sets Visible to false.
        /// </summary>
        internal void dfl()
        {
            fillKind = 樐.NoFill;
            changedParts = 楞.None;
        }

        /// <summary>
        /// Common start for every gradient overload. It resets changedParts to None, so the richer
        /// overloads must assign changes after calling it, as they do.
        /// </summary>
        internal void dfj(榷 action)
        {
            fillKind = 樐.Gradient;
            changedParts = 楞.None;
            gradientAction = action;
        }

        /// <summary>
        /// Records a preset gradient; no part flags are set.
        /// </summary>
        internal void dfj(榷 action, SpreadsheetGear.Shapes.PresetGradientType preset)
        {
            dfj(action);
            presetGradient = preset;
        }

        /// <summary>
        /// Records new gradient settings; changes chooses which of style, direction and angle
        /// UpdateSettings will write.
        /// </summary>
        internal void dfj(榷 action, 楞 changes, __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf style, __nfc41353bf854edaa82a9c178.__na51d692a2a39900fb89d01f7 direction, double angle)
        {
            dfj(action);
            changedParts = changes;
            dfb = style;
            dfc = direction;
            gradientAngle = angle;
        }

        /// <summary>
        /// Calls the settings overload with no flags and then keeps the stop list for the Custom
        /// case.
        /// </summary>
        internal void dfj(榷 action, __nfc41353bf854edaa82a9c178.__n3acd49dc108b274cd968b1cf style, __nfc41353bf854edaa82a9c178.__na51d692a2a39900fb89d01f7 direction, double angle, Scg.List<__nfc41353bf854edaa82a9c178.__nb1fc52e581a17bb45e0b942f> stops)
        {
            dfj(action, 楞.None, style, direction, angle);
            dfd = stops;
        }

        /// <summary>
        /// Records a stop edit; transparency holds the stop's transparency, and changes picks which
        /// of position, colour and transparency are written.
        /// </summary>
        internal void dfj(榷 action, 楞 changes, int index, double position, __n30738468fd556124814cc12a color, double stopTransparency)
        {
            dfj(action);
            changedParts = changes;
            stopIndex = index;
            stopPosition = position;
            dex = color;
            transparency = stopTransparency;
        }

        /// <summary>
        /// Switches to a solid fill; the gradient fields are left as they were and only matter
        /// again if the kind returns to Gradient.
        /// </summary>
        internal void dfj(楞 changes, __n30738468fd556124814cc12a color, double fillTransparency)
        {
            fillKind = 樐.Solid;
            changedParts = changes;
            dex = color;
            transparency = fillTransparency;
        }

        /// <summary>
        /// Each Has* method tests one bit of changedParts; with Color | Transparency set, HasColor
        /// and HasTransparency are true and the other four are false.
        /// </summary>
        [Srec.SpecialName]
        private bool HasColor()
        {
            return (changedParts & 楞.Color) != 0;
        }

        [Srec.SpecialName]
        private bool HasAngle()
        {
            return (changedParts & 楞.Angle) != 0;
        }

        [Srec.SpecialName]
        private bool HasDirection()
        {
            return (changedParts & 楞.Direction) != 0;
        }

        [Srec.SpecialName]
        private bool HasPosition()
        {
            return (changedParts & 楞.Position) != 0;
        }

        [Srec.SpecialName]
        private bool HasStyle()
        {
            return (changedParts & 楞.Style) != 0;
        }

        [Srec.SpecialName]
        private bool HasTransparency()
        {
            return (changedParts & 楞.Transparency) != 0;
        }
    }
}

internal abstract partial class 唧 {
    protected 唧()
    {
    }

    /// <summary>
    /// Base for font formatting. Subclasses for charts, conditional formats, cells and shapes
    /// report whether a font is available and permitted, return it, and build the command with its
    /// FontChanges.
    /// </summary>
    internal abstract class FontStrategy
    {
        /// <summary>
        /// The only state in the base; every accessor starts from it.
        /// </summary>
        private 爂 owner;

        [Srec.SpecialName]
        internal 㞚 dfs()
        {
            return dfu().ActiveValidator;
        }

        [Srec.SpecialName]
        internal SpreadsheetGear.IColors dft()
        {
            // Colours come from the validator's Ⱞ(), so each call repeats the whole lookup chain.
            return dfs().Ⱞ();
        }

        [Srec.SpecialName]
        internal SpreadsheetGear.Commands.CommandManager dfu()
        {
            return dfx().㙃();
        }

        [Srec.SpecialName]
        internal 劸 dfv()
        {
            // Used by the cell and shape strategies to get the font of the text being edited
            // through cvs().
            return dfx().fzk();
        }

        /// <summary>
        /// Defaults to true; only ConditionalFormatFontStrategy overrides this and 䟱, returning
        /// false for both.
        /// </summary>
        [Srec.SpecialName]
        internal virtual bool 䞘()
        {
            return true;
        }

        [Srec.SpecialName]
        internal virtual bool 䟱()
        {
            return true;
        }

        [Srec.SpecialName]
        internal bool dfw()
        {
            // Casts the owner to 㙃, which throws InvalidCastException if the owner is not one; the
            // cell and shape strategies branch on this result.
            return ((㙃)dfx()).__nc7445d8d9791d5c6b618d16d();
        }

        [Srec.SpecialName]
        internal 爂 dfx()
        {
            return owner;
        }

        /// <summary>
        /// Default list of underline styles; CellFontStrategy returns 伾.㰬 instead.
        /// </summary>
        [Srec.SpecialName]
        internal virtual SpreadsheetGear.UnderlineStyle[] 䡊()
        {
            return 伾.㲅;
        }

        [Srec.SpecialName]
        internal abstract bool 䘴();

        [Srec.SpecialName]
        internal abstract bool 䚍();

        [Srec.SpecialName]
        internal abstract SpreadsheetGear.IFont 䛦();

        /// <summary>
        /// As with fills, the FontChanges is obtained from the command that was just built.
        /// </summary>
        internal abstract void 䜿(out SpreadsheetGear.Commands.Command command, out 唧.FontChanges fontChanges);

        internal FontStrategy(爂 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Font strategy for a chart element; formatSource supplies the font through ⴹ(chart) for
        /// the selected chart.
        /// </summary>
        internal class ChartFontStrategy : 唧.FontStrategy
        {
            private 힓 formatSource;

            [Srec.SpecialName]
            internal override bool 䘴()
            {
                return HasFont();
            }

            [Srec.SpecialName]
            internal override bool 䚍()
            {
                // && short-circuits, so the font lookup is skipped when 䝌() is false.
                return dfs().䝌() && this.䘴();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IFont 䛦()
            {
                // Null when no chart is selected, which makes 䘴 false.
                if (!IsChartSelected())
                {
                    return null;
                }
                return formatSource.ⴹ(GetChart());
            }

            [Srec.SpecialName]
            private SpreadsheetGear.Charts.IChart GetChart()
            {
                return dfs().䰪();
            }

            [Srec.SpecialName]
            private bool IsChartSelected()
            {
                return dfs().㯓();
            }

            [Srec.SpecialName]
            private bool HasFont()
            {
                return this.䛦() != null;
            }

            internal override void 䜿(out SpreadsheetGear.Commands.Command command, out 唧.FontChanges fontChanges)
            {
                // 䛦() is evaluated again here, so the command gets the font for the chart selected
                // at this moment.
                㟳.bf chartCommand = new 㟳.bf(GetChart(), this.䛦());
                command = chartCommand;
                fontChanges = chartCommand.atz();
            }

            internal ChartFontStrategy(爂 owner, 힓 formatSource) : base(owner) => this.formatSource = formatSource;

            internal ChartFontStrategy(爂 owner, 쿭 element) : this(owner, 힓.__nd4fe012e34da90638e4e5613(element))
            {
            }
        }

        /// <summary>
        /// Edits the font of one IFormatCondition while using the selected range.
        /// </summary>
        internal class ConditionalFormatFontStrategy : 唧.FontStrategy
        {
            private SpreadsheetGear.IFormatCondition formatCondition;

            [Srec.SpecialName]
            internal override bool 䘴()
            {
                // Availability depends only on whether a condition was supplied.
                return formatCondition != null;
            }

            [Srec.SpecialName]
            internal override bool 䚍()
            {
                // Permission is the validator's 㾦(), the same check CellFontStrategy uses when
                // formatting a range.
                return dfs().㾦();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IFont 䛦()
            {
                // No null check; with a null condition this throws NullReferenceException, while 䘴
                // reports false in that case.
                return formatCondition.Font;
            }

            [Srec.SpecialName]
            internal override bool 䞘()
            {
                return false;
            }

            [Srec.SpecialName]
            internal override bool 䟱()
            {
                return false;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.IRange GetRange()
            {
                return dfs().aks();
            }

            internal override void 䜿(out SpreadsheetGear.Commands.Command command, out 唧.FontChanges fontChanges)
            {
                // The command is built from the selected range and the condition, with the
                // condition passed as given.
                㢥.ck conditionCommand = new 㢥.ck(GetRange(), formatCondition);
                command = conditionCommand;
                fontChanges = conditionCommand.bae();
            }

            internal ConditionalFormatFontStrategy(爂 owner, SpreadsheetGear.IFormatCondition formatCondition) : base(owner) => this.formatCondition = formatCondition;
        }

        /// <summary>
        /// Font strategy for cells: when dfw() is true it works on the text being edited, otherwise
        /// on the selected range.
        /// </summary>
        internal class CellFontStrategy : 唧.FontStrategy
        {
            internal CellFontStrategy(爂 owner) : base(owner)
            {
            }

            [Srec.SpecialName]
            internal override bool 䘴()
            {
                // On the edited-text path the availability check and the permission check are both
                // 㽍().
                if (!dfw())
                {
                    return IsRangeSelected();
                }
                return CanFormatEditedText();
            }

            [Srec.SpecialName]
            internal override bool 䚍()
            {
                if (!dfw())
                {
                    return CanFormatRange();
                }
                return CanFormatEditedText();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IFont 䛦()
            {
                if (!dfw())
                {
                    return GetRange().Font;
                }
                // While editing, the font comes from dfv().cvs() rather than from the range.
                return dfv().cvs();
            }

            [Srec.SpecialName]
            private bool CanFormatRange()
            {
                return dfs().㾦();
            }

            [Srec.SpecialName]
            private bool CanFormatEditedText()
            {
                return dfs().㽍();
            }

            [Srec.SpecialName]
            private bool IsRangeSelected()
            {
                return dfs().㨖();
            }

            [Srec.SpecialName]
            private SpreadsheetGear.IRange GetRange()
            {
                return dfs().aks();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.UnderlineStyle[] 䡊()
            {
                return 伾.㰬;
            }

            internal override void 䜿(out SpreadsheetGear.Commands.Command command, out 唧.FontChanges fontChanges)
            {
                // Follows the same dfw() branch as 䛦, so the command always targets the same font
                // that 䛦 reports.
                if (dfw())
                {
                    㪻.fw textCommand = new 㪻.fw(dfv().cvs());
                    command = textCommand;
                    fontChanges = textCommand.btw();
                }
                else
                {
                    㢥.df rangeCommand = new 㢥.df(GetRange());
                    command = rangeCommand;
                    fontChanges = rangeCommand.bgk();
                }
            }
        }

        /// <summary>
        /// Font strategy for shapes: the edited-text font when dfw() is true, otherwise the text
        /// font of the selected shape range.
        /// </summary>
        internal class ShapeFontStrategy : 唧.FontStrategy
        {
            internal ShapeFontStrategy(爂 owner) : base(owner)
            {
            }

            [Srec.SpecialName]
            internal override bool 䘴()
            {
                if (!dfw())
                {
                    // Needs a shape selection and bit 2048 set in akw(); for example 2050 passes
                    // (2050 & 2048 = 2048) while 2047 fails.
                    return HasTextShapes();
                }
                return CanFormatEditedText();
            }

            [Srec.SpecialName]
            internal override bool 䚍()
            {
                if (!dfw())
                {
                    return CanFormatShapes();
                }
                return CanFormatEditedText();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IFont 䛦()
            {
                if (!dfw())
                {
                    // Reads the font through TextFrame.Characters of the whole selected range.
                    return GetShapeRange().TextFrame.Characters.Font;
                }
                return dfv().cvs();
            }

            [Srec.SpecialName]
            private bool CanFormatShapes()
            {
                // Same validator check, 㻴(), that ShapeFillStrategy uses for 䓐.
                return dfs().㻴();
            }

            [Srec.SpecialName]
            private bool CanFormatEditedText()
            {
                // The shape path checks 㺛() while the cell path checks 㽍().
                return dfs().㺛();
            }

            [Srec.SpecialName]
            private bool HasTextShapes()
            {
                return dfs().㥤() && ((int)dfs().akw() & 2048) != 0;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.Shapes.IShapeRange GetShapeRange()
            {
                // Returns akx() directly, without the 韴 step that ShapeFillStrategy uses.
                return dfs().akx();
            }

            internal override void 䜿(out SpreadsheetGear.Commands.Command command, out 唧.FontChanges fontChanges)
            {
                if (dfw())
                {
                    㪻.fw textCommand = new 㪻.fw(dfv().cvs());
                    command = textCommand;
                    fontChanges = textCommand.btw();
                }
                else
                {
                    㥗.dw shapeCommand = new 㥗.dw(GetShapeRange());
                    command = shapeCommand;
                    fontChanges = shapeCommand.bkj();
                }
            }
        }
    }

    /// <summary>
    /// Records font property values together with flags for the ones that were set, then writes
    /// only those onto an IFont.
    /// </summary>
    internal class FontChanges
    {
        /// <summary>
        /// One bit per property. All is 65535, the low 16 bits, so it covers every defined flag,
        /// whose sum is 511.
        /// </summary>
        internal enum ChangeFlags
        {
            None = 0,
            Name = 1,
            Size = 2,
            Bold = 4,
            Italic = 8,
            Strikethrough = 16,
            Superscript = 32,
            Subscript = 64,
            Color = 128,
            Underline = 256,
            All = 65535
        }

        private string name;
        private double size;
        private bool bold;
        private bool italic;
        private bool strikethrough;
        private bool superscript;
        private bool subscript;
        private ColorChoice color;
        private SpreadsheetGear.UnderlineStyle underline;
        /// <summary>
        /// Setters OR their bit in; no method here clears a bit, so once a property is set it stays
        /// marked.
        /// </summary>
        private ChangeFlags changes;

        /// <summary>
        /// With no flags set, applying an untouched instance changes nothing.
        /// </summary>
        internal FontChanges()
        {
            changes = ChangeFlags.None;
        }

        [Srec.SpecialName]
        internal string dgw()
        {
            return "Format Font";
        }

        /// <summary>
        /// Writes each flagged property. After dgy(false) and dgx(12.0), only Bold (false) and Size
        /// are written, because a flag marks a property even when its value is false.
        /// </summary>
        internal void dgx(SpreadsheetGear.IFont fontTemplate)
        {
            if (HasName())
            {
                fontTemplate.Name = name;
            }
            if (HasSize())
            {
                fontTemplate.Size = size;
            }
            if (HasBold())
            {
                fontTemplate.Bold = bold;
            }
            if (HasItalic())
            {
                fontTemplate.Italic = italic;
            }
            if (HasStrikethrough())
            {
                fontTemplate.Strikethrough = strikethrough;
            }
            if (HasSuperscript())
            {
                fontTemplate.Superscript = superscript;
            }
            if (HasSubscript())
            {
                fontTemplate.Subscript = subscript;
            }
            // The cast to 枡 is reached only when Color is flagged; a font that is not a 枡 then
            // throws InvalidCastException.
            if (HasColor())
            {
                ((枡)fontTemplate).__n21c46a61a5a1bff62d72788a(color);
            }
            if (HasUnderline())
            {
                fontTemplate.Underline = underline;
            }
        }

        /// <summary>
        /// Overloads are chosen by argument type: string sets Name, double sets Size, bool sets
        /// Subscript, ColorChoice sets Color and UnderlineStyle sets Underline. Bold, Italic,
        /// Strikethrough and Superscript use dgy, dgz, dha and dhb.
        /// </summary>
        [Srec.SpecialName]
        internal void dgx(string value)
        {
            name = value;
            changes |= ChangeFlags.Name;
        }

        [Srec.SpecialName]
        internal void dgx(double value)
        {
            size = value;
            changes |= ChangeFlags.Size;
        }

        [Srec.SpecialName]
        internal void dgy(bool value)
        {
            bold = value;
            changes |= ChangeFlags.Bold;
        }

        [Srec.SpecialName]
        internal void dgz(bool value)
        {
            italic = value;
            changes |= ChangeFlags.Italic;
        }

        [Srec.SpecialName]
        internal void dha(bool value)
        {
            strikethrough = value;
            changes |= ChangeFlags.Strikethrough;
        }

        [Srec.SpecialName]
        internal void dhb(bool value)
        {
            superscript = value;
            changes |= ChangeFlags.Superscript;
        }

        /// <summary>
        /// The bool overload of dgx records Subscript, not Bold.
        /// </summary>
        [Srec.SpecialName]
        internal void dgx(bool value)
        {
            subscript = value;
            changes |= ChangeFlags.Subscript;
        }

        [Srec.SpecialName]
        internal void dgx(ColorChoice value)
        {
            color = value;
            changes |= ChangeFlags.Color;
        }

        [Srec.SpecialName]
        internal void dgx(SpreadsheetGear.UnderlineStyle value)
        {
            underline = value;
            changes |= ChangeFlags.Underline;
        }

        /// <summary>
        /// Each Has* method tests one bit of changes.
        /// </summary>
        [Srec.SpecialName]
        private bool HasName()
        {
            return (changes & ChangeFlags.Name) != 0;
        }

        [Srec.SpecialName]
        private bool HasSize()
        {
            return (changes & ChangeFlags.Size) != 0;
        }

        [Srec.SpecialName]
        private bool HasBold()
        {
            return (changes & ChangeFlags.Bold) != 0;
        }

        [Srec.SpecialName]
        private bool HasItalic()
        {
            return (changes & ChangeFlags.Italic) != 0;
        }

        [Srec.SpecialName]
        private bool HasStrikethrough()
        {
            return (changes & ChangeFlags.Strikethrough) != 0;
        }

        [Srec.SpecialName]
        private bool HasSuperscript()
        {
            return (changes & ChangeFlags.Superscript) != 0;
        }

        [Srec.SpecialName]
        private bool HasSubscript()
        {
            return (changes & ChangeFlags.Subscript) != 0;
        }

        [Srec.SpecialName]
        private bool HasColor()
        {
            return (changes & ChangeFlags.Color) != 0;
        }

        [Srec.SpecialName]
        private bool HasUnderline()
        {
            return (changes & ChangeFlags.Underline) != 0;
        }
    }
}

internal abstract class 喀 {
    protected 喀()
    {
    }

    /// <summary>
    /// Snapshot of the hyperlink settings for the selected range: address, email subject,
    /// sub-address, screen tip, text to display, type and whether the selection counts as found.
    /// </summary>
    internal class HyperlinkState {
        internal string dhr;

        internal string dhs;

        internal string dht;

        internal string dhu;

        internal string dhv;

        internal 䘴 dhw;

        /// <summary>
        /// Set when the selection has no hyperlink, or exactly one hyperlink whose range matches
        /// the selection.
        /// </summary>
        internal bool dhx;

        /// <summary>
        /// False until the first dhz(owner) finishes, so that first call always returns true.
        /// </summary>
        private bool dhy;

        /// <summary>
        /// Compares every captured field except dhy; string.Equals treats two nulls as equal, and a
        /// null object1 throws NullReferenceException.
        /// </summary>
        internal bool dhz(喀.HyperlinkState object1)
        {
            return dhw == object1.dhw && dhx == object1.dhx && string.Equals(dhr, object1.dhr) && string.Equals(dhs, object1.dhs) && string.Equals(dht, object1.dht) && string.Equals(dhu, object1.dhu) && string.Equals(dhv, object1.dhv);
        }

        /// <summary>
        /// Re-reads the selection and returns true only when something differs from the stored
        /// snapshot or no snapshot exists yet. No range selected: found stays false and every field
        /// keeps its default. No hyperlinks: found is true and the strings stay null. One
        /// hyperlink: found depends on its range matching the selection. Two or more: found is
        /// false.
        /// </summary>
        internal bool dhz(爂 owner)
        {
            bool found = false;
            䘴 type = default(䘴);
            string address = null;
            string subject = null;
            string subAddress = null;
            string screenTip = null;
            string name = null;
            㞚 activeValidator = owner.㙃().ActiveValidator;
            if (activeValidator.㨖())
            {
                SpreadsheetGear.IRange iRange = activeValidator.aks();
                SpreadsheetGear.IHyperlinks hyperlinks = iRange.Hyperlinks;
                int count = hyperlinks.Count;
                SpreadsheetGear.IHyperlink iHyperlink = count > 0 ? hyperlinks[0] : null;
                if (count == 0)
                {
                    found = true;
                }
                else if (count == 1)
                {
                    皔 range = 궂.__nd4fe012e34da90638e4e5613(iRange);
                    found = 궂.__nd4fe012e34da90638e4e5613(iHyperlink.Range).__n21c46a61a5a1bff62d72788a(range);
                }
                if (found)
                {
                    // Runs even when iHyperlink is null, which happens in the no-hyperlink case;
                    // the strings are read only when a hyperlink exists.
                    type = 埯.doe(iHyperlink);
                    if (iHyperlink != null)
                    {
                        address = 伾.cjs(iHyperlink.Address, true);
                        subject = 伾.cjs(iHyperlink.EmailSubject, true);
                        subAddress = 伾.cjs(iHyperlink.SubAddress, true);
                        screenTip = 伾.cjs(iHyperlink.ScreenTip, true);
                        name = 伾.cjs(iHyperlink.TextToDisplay, true);
                    }
                }
            }

            // When the values match an existing snapshot, nothing is written and false is
            // returned.
            if (dhy && found == dhx && type == dhw && string.Equals(address, dhr) && string.Equals(subject, dhs) && string.Equals(subAddress, dht) && string.Equals(screenTip, dhu) && string.Equals(name, dhv))
            {
                return false;
            }

            dhx = found;
            dhw = type;
            dhr = address;
            dhs = subject;
            dht = subAddress;
            dhu = screenTip;
            dhv = name;
            dhy = true;
            return true;
        }

        /// <summary>
        /// Replaces the hyperlinks that match range with one built from the stored fields; Add
        /// receives dhr, dht, dhu and dhv, so dhs and dhw are not passed.
        /// </summary>
        internal void dhz(SpreadsheetGear.IRange range)
        {
            SpreadsheetGear.IHyperlinks hyperlinks = range.Hyperlinks;
            皔 rangeAddress = 궂.__nd4fe012e34da90638e4e5613(range);
            SpreadsheetGear.IRange destination = null;
            int num = hyperlinks.Count;
            // Walks from Count - 1 down to 0 so that deleting a hyperlink does not shift the ones
            // not yet visited.
            while (num-- > 0)
            {
                SpreadsheetGear.IHyperlink hyperlink = hyperlinks[num];
                皔 linkAddress = 궂.__nd4fe012e34da90638e4e5613(hyperlink.Range);
                if (rangeAddress.__n3acd49dc108b274cd968b1cf(linkAddress))
                {
                    // Done only before the first deletion: the range's formats are copied to the
                    // same address on the first sheet of a new workbook that uses the range's
                    // culture.
                    if (destination == null)
                    {
                        destination = 궂.__nd4fe012e34da90638e4e5613(SpreadsheetGear.Factory.GetWorkbook(range.WorkbookSet.Culture).Worksheets[0], rangeAddress);
                        range.Copy(destination, SpreadsheetGear.PasteType.Formats, SpreadsheetGear.PasteOperation.None, false, false);
                    }
                    hyperlink.Delete();
                }
            }
            // Formats are restored only when at least one hyperlink was deleted, so the range ends
            // with the formats it had before any removal.
            if (destination != null)
            {
                destination.Copy(range, SpreadsheetGear.PasteType.Formats, SpreadsheetGear.PasteOperation.None, false, false);
            }
            range.Hyperlinks.Add(range, dhr, dht, dhu, dhv);
        }
    }
}

internal abstract partial class 嗙 {
    protected 嗙()
    {
    }

    /// <summary>
    /// Base for cell-interior formatting, following the same owner, validator and command pattern
    /// as the fill and font strategies; its changes object is a 椅 taken from the command.
    /// </summary>
    internal abstract class InteriorStrategy
    {
        /// <summary>
        /// The only state in the base; dib(), dic() and did() all start from it.
        /// </summary>
        private 爂 owner;

        [Srec.SpecialName]
        internal 㞚 dib()
        {
            return did().ActiveValidator;
        }

        [Srec.SpecialName]
        internal SpreadsheetGear.IColors dic()
        {
            return dib().Ⱞ();
        }

        [Srec.SpecialName]
        internal SpreadsheetGear.Commands.CommandManager did()
        {
            return die().㙃();
        }

        [Srec.SpecialName]
        internal abstract bool 䢣();

        [Srec.SpecialName]
        internal abstract bool 䣼();

        [Srec.SpecialName]
        internal abstract SpreadsheetGear.IInterior 䥕();

        [Srec.SpecialName]
        internal 爂 die()
        {
            return owner;
        }

        internal abstract void 䦮(out SpreadsheetGear.Commands.Command command, out 椅 interiorChanges);

        internal InteriorStrategy(爂 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Edits the interior of one IFormatCondition while using the selected range.
        /// </summary>
        internal class ConditionalFormatInteriorStrategy : 嗙.InteriorStrategy
        {
            private SpreadsheetGear.IFormatCondition formatCondition;

            [Srec.SpecialName]
            internal override bool 䢣()
            {
                // Availability depends only on whether a condition was supplied.
                return formatCondition != null;
            }

            [Srec.SpecialName]
            internal override bool 䣼()
            {
                return dib().㾦();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IInterior 䥕()
            {
                // No null check; with a null condition this throws NullReferenceException, while 䢣
                // reports false in that case.
                return formatCondition.Interior;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.IRange GetRange()
            {
                return dib().aks();
            }

            internal override void 䦮(out SpreadsheetGear.Commands.Command command, out 椅 interiorChanges)
            {
                㢥.dd conditionCommand = new 㢥.dd(GetRange(), formatCondition);
                command = conditionCommand;
                interiorChanges = conditionCommand.bgf();
            }

            internal ConditionalFormatInteriorStrategy(爂 owner, SpreadsheetGear.IFormatCondition formatCondition) : base(owner) => this.formatCondition = formatCondition;
        }

        /// <summary>
        /// Edits the interior of the selected range.
        /// </summary>
        internal class RangeInteriorStrategy : 嗙.InteriorStrategy
        {
            internal RangeInteriorStrategy(爂 owner) : base(owner)
            {
            }

            [Srec.SpecialName]
            internal override bool 䣼()
            {
                return dib().㾦();
            }

            [Srec.SpecialName]
            internal override bool 䢣()
            {
                // Available when the validator's 㨖() holds, the same check the cell font strategy
                // makes when no text is being edited.
                return dib().㨖();
            }

            [Srec.SpecialName]
            internal override SpreadsheetGear.IInterior 䥕()
            {
                return GetRange().Interior;
            }

            [Srec.SpecialName]
            private SpreadsheetGear.IRange GetRange()
            {
                return dib().aks();
            }

            internal override void 䦮(out SpreadsheetGear.Commands.Command command, out 椅 interiorChanges)
            {
                㢥.㐭 rangeCommand = new 㢥.㐭(GetRange());
                command = rangeCommand;
                interiorChanges = rangeCommand.bgp();
            }
        }
    }
}
