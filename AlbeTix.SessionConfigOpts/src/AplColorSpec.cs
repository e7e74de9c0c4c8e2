/*
 * Holds one named color setting for the session display: a kind from AplColorTypes, a description,
 * an optional syntax type, and foreground and background brushes. Each of these properties raises
 * PropertyChanged when it is set, so bound views update. A set of static opaque solid brushes
 * supplies shared default colors, and GetAplColorSpecUnknown uses two of them to build a fallback
 * spec. SerializeToXML and DeSerializeFromXML pass the whole object to the Tools helpers to
 * convert it to and from an XML string.
 */
using AlbeTix.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Xml.Serialization;
using BrideTo.Data;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    /// <summary>
    /// XmlInclude names SolidColorBrush and MatrixTransform as known derived types for
    /// XmlSerializer, which needs them to write and read Brush-typed properties whose runtime type
    /// is a subclass, along with the Transform values such brushes can carry.
    /// </summary>
    [XmlInclude(typeof(SolidColorBrush))]
    [XmlInclude(typeof(MatrixTransform))]

    public class AplColorSpec : INotifyPropertyChanged
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so inserting or reordering
        /// one changes the number of every member after it; the blank lines only group the list and
        /// do not affect the values.
        /// </summary>
        public enum AplColorTypes
        {
            Ellipsis,
            ExecutionHilite,
            Functions,
            Input,
            LineNumbers,
            MatchHilite,
            Matrices,
            Numeric,
            Output,
            SearchRegion,
            Selected,
            Vectors,
            CurrentMatchHilite,
            DiffAddedCurr,
            DiffDiffsCurr,
            DiffDiffsOrig,
            DiffRemoveOrig,

            BlankArea,
            CharacterLiteral,
            CodingError,
            Command,
            Comment,
            ControlStructure,
            CurrentFunction,
            GlobalQuadVariable,
            GlobalUserFunction,
            GlobalVariable,
            Label,
            LocalQuadVariable,
            LocalUserFunction,
            LocalVariable,
            NumericLiteral,
            Primitive,
            QuadFunction,
            StringLiteral,
            UndefinedName,

            Cont,

            AllFindMatch,
            APLDebugMode,
            AplSessionLogBackground,
            AplSessionLogSelectionText,
            BackgroundColor,
            ColorSetAplTextBackground,
            ColorSetAplTextEmbeddedFillBackground,
            ColorSetAplTextLineNumber,
            CompareDeleted,
            CompareInserted,
            CompareModified,
            CompareModifiedText,
            EditObjectNameLabels,
            EditorBackground,
            FunctionEditor,
            MatchBracket,
            RowNumbers,
            SearchInSelection,
            SelectedText,
            SelectionBackground,
            SelectionColor,
            SessionHistoryEntityBackgroundColor,
            SessionLineNumberForeground,
            SessionSelectionHighligh
        };

        string _ColorDescription;
        public string ColorDescription
        {
            get { return _ColorDescription; }
            set { _ColorDescription = value; OnPropertyChanged(); }
        }

        AplColorTypes _ColorType;
        public AplColorTypes ColorType
        {
            get { return _ColorType; }
            set { _ColorType = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Its zero value is what ColorIsSyntaxType treats as having no syntax type, and a new
        /// instance starts there.
        /// </summary>
        SynType _ColorSyntaxType;
        public SynType ColorSyntaxType
        {
            get { return _ColorSyntaxType; }
            set { _ColorSyntaxType = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Brush references are stored as given, so assigning one of the static brushes below
        /// shares that same object with every other spec holding it.
        /// </summary>
        Brush _ColorForeground;
        public Brush ColorForeground
        {
            get { return _ColorForeground; }
            set { _ColorForeground = value; OnPropertyChanged(); }
        }

        Brush _ColorBackground;
        public Brush ColorBackground
        {
            get { return _ColorBackground; }
            set { _ColorBackground = value; OnPropertyChanged(); } 
        }

        /// <summary>
        /// Recomputed on each read from ColorSyntaxType; no PropertyChanged is raised under this
        /// name, since the ColorSyntaxType setter reports only its own name.
        /// </summary>
        public bool ColorIsSyntaxType
        {
            get { return ColorSyntaxType != 0; }
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills name with the calling property, so each setter reports itself;
        /// the setters raise the event even when the new value equals the old one.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// General is pinned to 0, so Syntactic is 1, All is 2 and the last three are 3 to 5; only
        /// the first three carry Description text.
        /// </summary>
        public enum ColorElementTypes
        {
            [Description("General Elements")]
            General = 0,
            [Description("Syntactic Elements")]
            Syntactic,
            [Description("All Elements")]
            All,
            IsTextBlock,
            IsSyntaxColoringRadioButton,
            IsBackgroundColoringRadioButton
        }

        /// <summary>
        /// Static brushes are created once for the type and shared by reference by every spec and
        /// caller; alpha 255 makes each one opaque, and the other three bytes are red, green and
        /// blue, so 0, 0, 0 gives black and 255, 255, 255 gives white.
        /// </summary>
        public static Brush APLFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        public static Brush APLBDEF = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public static Brush VEFDEF = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
        public static Brush VEBDEF = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public static Brush MATFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
        public static Brush MATBDEF = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public static Brush FNFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
        public static Brush FNBDEF = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public static Brush EXTFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        public static Brush EXTBDEF = new SolidColorBrush(Color.FromArgb(255, 255, 255, 0));
        public static Brush HOTFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
        public static Brush HOTBDEF = new SolidColorBrush(Color.FromArgb(255, 218, 165, 32));
        public static Brush RGNFDEF = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
        public static Brush RGNBDEF = new SolidColorBrush(Color.FromArgb(255, 208, 208, 208));
        public static Brush SELBDEF = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));

        // common colors:
        public static Brush VeryLightGray = new SolidColorBrush(Color.FromArgb(255, 220, 220, 220));
        public static Brush MediumGray = new SolidColorBrush(Color.FromArgb(255, 128, 128, 128));
        public static Brush AliceBlue = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));
        public static Brush White = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        public static Brush Black = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        public static Brush SearchRegionBackground = new SolidColorBrush(Color.FromArgb(255, 154, 205, 50));


        /// <summary>
        /// These are further named foreground brushes; GlobalQuadVariableForeground and
        /// QuadFunctionForeground have equal color values but are separate brush objects.
        /// </summary>
        public static Brush GlobalQuadVariableForeground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 128));
        public static Brush GlobalVariableForeground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        public static Brush LabelForeground = new SolidColorBrush(Color.FromArgb(255, 128, 0, 0));
        public static Brush LocalQuadVariableForeground = new SolidColorBrush(Color.FromArgb(255, 128, 0, 128));
        public static Brush LocalVariableForeground = new SolidColorBrush(Color.FromArgb(255, 0, 128, 128));
        public static Brush NumericLiteralForeground = new SolidColorBrush(Color.FromArgb(255, 128, 128, 128));
        public static Brush QuadFunctionForeground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 128));
        public static Brush UndefinedNameForeground = new SolidColorBrush(Color.FromArgb(255, 94, 94, 94));

        /// <summary>
        /// XmlSerializer, which the XmlInclude attributes target, requires a public parameterless
        /// constructor to create instances when reading.
        /// </summary>
        public AplColorSpec()
        {
        }

        /// <summary>
        /// Builds a spec whose brushes are the shared APLBDEF and APLFDEF objects, not copies;
        /// ColorType and ColorSyntaxType stay at their zero values, so ColorType is Ellipsis and
        /// ColorIsSyntaxType is false.
        /// </summary>
        public static AplColorSpec GetAplColorSpecUnknown()
        {
            AplColorSpec o = new AplColorSpec
            {
                ColorBackground = APLBDEF,
                ColorDescription = "Unknown",
                ColorForeground = APLFDEF
            };
            return o;
        }
        public static string SerializeToXML(AplColorSpec asco)
        {
            return Tools.SerializeToXML(asco);
        }
        /// <summary>
        /// Returns the Tools generic deserializer's result typed to AplColorSpec, so the string
        /// must hold an element that the helper can map onto this class.
        /// </summary>
        public static AplColorSpec DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplColorSpec>(s);
        }
    }
}
