/*
 * Holds one named color scheme: a list of color specs, each pairing a color type and optionally a
 * syntax type with foreground and background brushes, plus flags for where coloring applies.
 * Static factories build the built-in default list and a black-on-white variant of it. From the
 * list the class builds a lookup array indexed by SynType for per-token color lookups. That array
 * is not part of the saved form, so it is built lazily on the first syntax lookup, or rebuilt
 * explicitly after defaults are merged in. Property setters raise PropertyChanged so bound views
 * refresh.
 */
using BrideTo.Data;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using AlbeTix.XMLTools;
using static AlbeTix.SessionConfigOpts.AplColorSpec;
using Brush = System.Windows.Media.Brush;
using Colors = System.Windows.Media.Colors;

namespace AlbeTix.SessionConfigOpts
{
    public class AplColorSet : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for ColorSpecColl. It starts empty, and while it is empty
        /// GetAplColorSpecFromColorType answers from the default list instead.
        /// </summary>
        ObservableCollection<AplColorSpec> _ColorSpecColl = new ObservableCollection<AplColorSpec>();
        /// <summary>
        /// This initial name is the exact name AplColorSets.UpdateDefaultAplColorSet searches for.
        /// A freshly constructed set that is never renamed can therefore be picked up as the
        /// built-in default set.
        /// </summary>
        string _ColorSetName = "APL64 Default";

        /// <summary>
        /// Where-to-color switches. All start on except match highlighting in functions, which
        /// agrees with the four flags UpdateDefaultAplColorSet forces on for the built-in set.
        /// </summary>
        bool _ColorInSession = true;
        bool _ColorInCommandLine = true;
        bool _ColorInFunctions = true;
        bool _ColorInVariables = true;
        bool _MatchHiliteInFunctions = false;

        /// <summary>
        /// Lookup table indexed by the integer value of SynType; it stays null until
        /// CreateAplColorSpecArrayInSynTypeOrder runs. XmlIgnore marks it for exclusion from XML,
        /// and replacing ColorSpecColl does not refresh it.
        /// </summary>
        [XmlIgnore] public AplColorSpec[] AplColorSpecArrayInSynTypeOrder;

        /// <summary>
        /// Used by the object initializers in this class; every field keeps its declared default.
        /// </summary>
        public AplColorSet()
        { }

        /// <summary>
        /// Works on a fresh default list, so no other caller's specs are touched. Only brush
        /// references are swapped, never brush objects. Example: Comment goes from Green on White
        /// to Black on White.
        /// </summary>
        public static ObservableCollection<AplColorSpec> GetNoColorColorSpecColl()
        {
            ObservableCollection<AplColorSpec> oc = GetDefaultColorSpecColl();

            foreach (AplColorSpec o in oc)
            {
                // The selection highlight keeps its default colors (White on FNFDEF), so selected
                // text still stands out when everything else is monochrome.
                if (o.ColorType != AplColorTypes.Selected)
                {
                    o.ColorForeground = Black;
                    o.ColorBackground = White;
                }
            }

            return oc;
        }

        /// <summary>
        /// Builds an independent set named NoColorColorSet with all four area flags on. It reads
        /// nothing from this instance, so every instance, even an empty one, produces the same
        /// content.
        /// </summary>
        public AplColorSet GetAPLNoColorColorSet()
        {
            return new AplColorSet
            {
                ColorInCommandLine = true,
                ColorInFunctions = true,
                ColorInSession = true,
                ColorInVariables = true,
                MatchHiliteInFunctions = false,
                ColorSetName = "NoColorColorSet",
                ColorSpecColl = GetNoColorColorSpecColl()
            };
        }

        /// <summary>
        /// Returns a new collection of new spec objects on every call, so callers may edit the
        /// result freely, though brush objects taken from fields or Brushes may be shared. Lookups
        /// by ColorType and the merge in UpdateAplColorSet use the first match, so each ColorType
        /// should appear once. Any syntax type that feeds the lookup table must appear at most
        /// once, or CreateAplColorSpecArrayInSynTypeOrder throws.
        /// </summary>
        public static ObservableCollection<AplColorSpec> GetDefaultColorSpecColl()
        {
            return new ObservableCollection<AplColorSpec>()
            {

new AplColorSpec { ColorDescription = "Blank Area",                       ColorType = AplColorTypes.BlankArea,                 ColorSyntaxType = SynType.White,     ColorForeground = FNFDEF,                                                                                                ColorBackground = FNBDEF  },
new AplColorSpec { ColorDescription = "Character Literal",                ColorType = AplColorTypes.CharacterLiteral,          ColorSyntaxType = SynType.Char,      ColorForeground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(255,0,128,128)),         ColorBackground = System.Windows.Media.Brushes.White  },
new AplColorSpec { ColorDescription = "Coding Error",                     ColorType = AplColorTypes.CodingError,               ColorSyntaxType = SynType.Error,    ColorForeground = System.Windows.Media.Brushes.Red,                                                                      ColorBackground = System.Windows.Media.Brushes.Yellow },
new AplColorSpec { ColorDescription = "Collapsed Region",                 ColorType = AplColorTypes.Ellipsis,                                                  ColorForeground = RGNFDEF,                                                                                               ColorBackground = RGNBDEF },
new AplColorSpec { ColorDescription = "Comment",                          ColorType = AplColorTypes.Comment,                   ColorSyntaxType = SynType.Comment,      ColorForeground = System.Windows.Media.Brushes.Green,                                                                    ColorBackground = System.Windows.Media.Brushes.White  },
new AplColorSpec { ColorDescription = "Control Structure",                ColorType = AplColorTypes.ControlStructure,          ColorSyntaxType = SynType.Key,      ColorForeground = System.Windows.Media.Brushes.DarkRed,                                                                  ColorBackground = System.Windows.Media.Brushes.LightGray  },
new AplColorSpec { ColorDescription = "Current Function",                 ColorType = AplColorTypes.CurrentFunction,           ColorSyntaxType = SynType.CurFn,      ColorForeground = System.Windows.Media.Brushes.DarkRed,                                                                  ColorBackground = System.Windows.Media.Brushes.LightBlue  },
new AplColorSpec { ColorDescription = "Current Match Hilite",             ColorType = AplColorTypes.CurrentMatchHilite,                                        ColorForeground = HOTFDEF,                                                                                               ColorBackground = HOTBDEF },
new AplColorSpec { ColorDescription = "Diamond",                                                                               ColorSyntaxType = SynType.Diamond,      ColorForeground = EXTFDEF,                                                                                               ColorBackground = VeryLightGray },
new AplColorSpec { ColorDescription = "DiffAddedCurr",                    ColorType = AplColorTypes.DiffAddedCurr,             ColorSyntaxType = SynType.DiffAddedCurr,       ColorForeground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0x76, 0x92, 0x3C)),         ColorBackground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0xD7, 0xE3, 0xBC))  },
new AplColorSpec { ColorDescription = "DiffDiffsCurr",                    ColorType = AplColorTypes.DiffDiffsCurr,             ColorSyntaxType = SynType.DiffDiffsCurr,       ColorForeground = System.Windows.Media.Brushes.Black,                                                                    ColorBackground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0xEB, 0xF1, 0xDD)) },
new AplColorSpec { ColorDescription = "DiffDiffsOrig",                    ColorType = AplColorTypes.DiffDiffsOrig,             ColorSyntaxType = SynType.DiffDiffsOrig,       ColorForeground = System.Windows.Media.Brushes.Black,                                                                    ColorBackground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0xCC, 0xCC)) ,},
new AplColorSpec { ColorDescription = "DiffRemoveOrig",                   ColorType = AplColorTypes.DiffRemoveOrig,            ColorSyntaxType = SynType.DiffRemoveOrig,       ColorForeground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0x66, 0x66)),   ColorBackground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0x99, 0x99)),  },
new AplColorSpec { ColorDescription = "Execution Hilite",                 ColorType = AplColorTypes.ExecutionHilite,           ColorSyntaxType = SynType.Executing,    ColorForeground = EXTFDEF,                                                                                              ColorBackground =EXTBDEF },
new AplColorSpec { ColorDescription = "Function Session",                 ColorType = AplColorTypes.Functions,                 ColorSyntaxType = SynType.Fn,       ColorForeground = FNFDEF,                                                                                               ColorBackground = FNBDEF   },
new AplColorSpec { ColorDescription = "Global Quad-Variable",             ColorType = AplColorTypes.GlobalQuadVariable,        ColorSyntaxType = SynType.QVar,      ColorForeground = GlobalQuadVariableForeground,                                                                         ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Global Variable",                  ColorType = AplColorTypes.GlobalVariable,            ColorSyntaxType = SynType.Var,      ColorForeground = GlobalVariableForeground,                                                                             ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Label",                            ColorType = AplColorTypes.Label,                     ColorSyntaxType = SynType.Label,      ColorForeground = LabelForeground,                                                                                      ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Line Continuation",                ColorType = AplColorTypes.Cont,                      ColorSyntaxType = SynType.Cont,      ColorForeground = new System.Windows.Media.BrushConverter().ConvertFrom("Black") as System.Windows.Media.SolidColorBrush,ColorBackground = AplColorSpec.FNBDEF  },
new AplColorSpec { ColorDescription = "Line Numbers",                     ColorType = AplColorTypes.LineNumbers,                                               ColorForeground = AplColorSpec.FNFDEF,                                                                                  ColorBackground = AplColorSpec.FNBDEF},
new AplColorSpec { ColorDescription = "Local Functions",                  ColorType = AplColorTypes.LocalUserFunction,         ColorSyntaxType = SynType.LocFn,       ColorForeground = System.Windows.Media.Brushes.DarkRed,                                                                  ColorBackground = System.Windows.Media.Brushes.LightGreen  },
new AplColorSpec { ColorDescription = "Local Quad-Variable",              ColorType = AplColorTypes.LocalQuadVariable,         ColorSyntaxType = SynType.LocQVar,     ColorForeground = LocalQuadVariableForeground,                                                                          ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Local Variable",                   ColorType = AplColorTypes.LocalVariable,             ColorSyntaxType = SynType.LocVar,      ColorForeground = LocalVariableForeground,                                                                              ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Match Hilite",                     ColorType = AplColorTypes.MatchHilite,               ColorSyntaxType = SynType.Selected,      ColorForeground = HOTFDEF,                                                                                              ColorBackground = RGNBDEF },
new AplColorSpec { ColorDescription = "Matrix Session",                   ColorType = AplColorTypes.Matrices,                                                  ColorForeground = MATFDEF,                                                                                              ColorBackground = MATBDEF  },
new AplColorSpec { ColorDescription = "Numeric Literal",                  ColorType = AplColorTypes.NumericLiteral,            ColorSyntaxType = SynType.Num,       ColorForeground = NumericLiteralForeground,                                                                             ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Numeric Session",                  ColorType = AplColorTypes.Numeric,                                                   ColorForeground = RGNFDEF,                                                                                              ColorBackground = RGNBDEF  },
new AplColorSpec { ColorDescription = "Primitive",                        ColorType = AplColorTypes.Primitive,                 ColorSyntaxType = SynType.Prim,       ColorForeground = System.Windows.Media.Brushes.Blue,                                                                     ColorBackground = System.Windows.Media.Brushes.White  },
new AplColorSpec { ColorDescription = "Quad Function",                    ColorType = AplColorTypes.QuadFunction,              ColorSyntaxType = SynType.QFn,        ColorForeground = QuadFunctionForeground,                                                                               ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Search Region",                    ColorType = AplColorTypes.SearchRegion,                                              ColorForeground = AplColorSpec.APLFDEF,                                                                                 ColorBackground = VeryLightGray  },
new AplColorSpec { ColorDescription = "Selection Hilite",                 ColorType = AplColorTypes.Selected,                                                  ColorForeground = new System.Windows.Media.BrushConverter().ConvertFrom("White") as System.Windows.Media.SolidColorBrush,    ColorBackground = AplColorSpec.FNFDEF },
new AplColorSpec { ColorDescription = "Session Input",                    ColorType = AplColorTypes.Input,                                                     ColorForeground = RGNFDEF,                                                                                              ColorBackground = RGNBDEF  },
new AplColorSpec { ColorDescription = "Session Output",                   ColorType = AplColorTypes.Output,                    ColorSyntaxType = SynType.Output,      ColorForeground = RGNFDEF,                                                                                              ColorBackground = new System.Windows.Media.BrushConverter().ConvertFrom("AliceBlue") as System.Windows.Media.SolidColorBrush  },
new AplColorSpec { ColorDescription = "String Literal",                   ColorType = AplColorTypes.StringLiteral,             ColorSyntaxType = SynType.String,      ColorForeground = new System.Windows.Media.SolidColorBrush (System.Windows.Media.Color.FromArgb(255,0,128,190)),        ColorBackground = System.Windows.Media.Brushes.White  },
new AplColorSpec { ColorDescription = "System Command",                   ColorType = AplColorTypes.Command,                   ColorSyntaxType = SynType.Cmd,    ColorForeground = System.Windows.Media.Brushes.DarkRed,                                                                  ColorBackground = System.Windows.Media.Brushes.LightGray  },
new AplColorSpec { ColorDescription = "Undefined Name",                   ColorType = AplColorTypes.UndefinedName,             ColorSyntaxType = SynType.Undef,    ColorForeground = UndefinedNameForeground,                                                                              ColorBackground = APLBDEF  },
new AplColorSpec { ColorDescription = "Vector Session",                   ColorType = AplColorTypes.Vectors,                                                   ColorForeground = VEFDEF,                                                                                               ColorBackground = VEBDEF   },

            };
        } //GetDefaultColorSpecColl()

        /// <summary>
        /// Replacing the list raises the change notice but does not rebuild the lookup.
        /// AplColorSpecArrayInSynTypeOrder keeps pointing at specs from the old list until
        /// CreateAplColorSpecArrayInSynTypeOrder runs again.
        /// </summary>
        public ObservableCollection<AplColorSpec> ColorSpecColl
        {
            get
            { return _ColorSpecColl; }
            set
            {
                _ColorSpecColl = value;
                OnPropertyChanged("ColorSpecColl");
            }
        }


        /// <summary>
        /// Stored as an XML attribute and trimmed on both set and get. A saved name of " APL64
        /// Default " therefore matches the default-set search in AplColorSets. Setting null throws
        /// NullReferenceException from Trim.
        /// </summary>
        [XmlAttribute(AttributeName = "ColorSetName")]
        public string ColorSetName
        {
            get
            { return _ColorSetName.Trim(); }
            set
            { 
                _ColorSetName = value.Trim(); 
                OnPropertyChanged("ColorSetName");
            }
        }

        public bool ColorInSession
        {
            get
            { return _ColorInSession; }
            set
            { 
                _ColorInSession = value; 
                OnPropertyChanged("ColorInSession");
            }

        }

        public bool ColorInCommandLine
        {
            get
            { return _ColorInCommandLine; }
            set
            { 
                _ColorInCommandLine = value; 
                OnPropertyChanged("ColorInCommandLine");
            }
        }

        public bool ColorInFunctions
        {
            get
            { return _ColorInFunctions; }
            set
            {
                _ColorInFunctions = value; 
                OnPropertyChanged("ColorInFunctions");
            }
        }

        public bool ColorInVariables
        {
            get
            { return _ColorInVariables; }
            set
            { 
                _ColorInVariables = value; 
                OnPropertyChanged("ColorInVariables");
            }
        }

        public bool MatchHiliteInFunctions
        {
            get
            { return _MatchHiliteInFunctions; }
            set
            {
                _MatchHiliteInFunctions = value;
                OnPropertyChanged("MatchHiliteInFunctions");
            }
        }
        /// <summary>
        /// Rebuilds the table from scratch with one slot per SynType name. Each spec whose
        /// ColorIsSyntaxType is true goes into the slot given by its ColorSyntaxType, and every
        /// remaining slot gets an unknown spec. Example: if SynType has 30 names and 26 specs claim
        /// distinct types, the other 4 slots get unknown specs.
        /// </summary>
        public void CreateAplColorSpecArrayInSynTypeOrder()
        {
            // The slot count is the number of enum names, so indexing by (int)SynType works only
            // while the enum values run from 0 without gaps. A value at or past the count throws
            // IndexOutOfRangeException.
            Array ary =  Enum.GetNames(typeof(SynType));

            AplColorSpecArrayInSynTypeOrder = new AplColorSpec[ary.Length];

            foreach (AplColorSpec colorSpec in ColorSpecColl)
            {
                // Specs not flagged as syntax types, such as session or highlight colors, are
                // skipped and reachable only through GetAplColorSpecFromColorType.
                if (colorSpec.ColorIsSyntaxType)
                {
                    int I = (int)colorSpec.ColorSyntaxType;

                    // A second spec for the same SynType is rejected with an exception rather than
                    // silently replacing the first.
                    if (AplColorSpecArrayInSynTypeOrder[I] != null)
                    {
                        throw new Exception($"CreateAplColorSpecArrayInSynTypeOrder failed: Duplicate entry in AplColorSet for SynNode type: {colorSpec.ColorSyntaxType}");
                    }

                    AplColorSpecArrayInSynTypeOrder[I] = colorSpec;
                }
            }

            // Filling the gaps means callers can use any slot without a null check.
            // GetAplColorSpecUnknown is called once for each empty slot.
            for (int I = 0; I < AplColorSpecArrayInSynTypeOrder.Length; I++)
            {
                if (AplColorSpecArrayInSynTypeOrder[I] == null)
                {
                    AplColorSpecArrayInSynTypeOrder[I] = GetAplColorSpecUnknown();
                }
            }
        }

        /// <summary>
        /// Builds the table on first use, which covers sets created without it, such as ones read
        /// back from XML.
        /// </summary>
        public AplColorSpec GetAplColorSpecFromSynType(SynType synType)
        {
            try
            {
                if(AplColorSpecArrayInSynTypeOrder == null)
                {
                    CreateAplColorSpecArrayInSynTypeOrder();
                }

                return AplColorSpecArrayInSynTypeOrder[(int)synType];
            }
            catch
            {
                // Any failure while building or indexing is swallowed, for example a duplicate
                // syntax type or a SynType outside the table. The caller gets an unknown spec
                // tagged with the requested syntax type instead of an exception.
                AplColorSpec colorSpec = GetAplColorSpecUnknown();
                colorSpec.ColorSyntaxType = synType;

                return colorSpec;
            }
        }

        /// <summary>
        /// Searches this set's list for the first spec with the given color type, or the default
        /// list when this set's list is empty. If nothing matches, it falls back to a spec from a
        /// fresh default list, which is returned but not added to this set. It returns null only
        /// when the defaults lack that type as well.
        /// </summary>
        public AplColorSpec GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes colorType)
        {
            ObservableCollection<AplColorSpec> ColorSpecCollX;

            if( ColorSpecColl.Count == 0)
            {
                ColorSpecCollX = GetDefaultColorSpecColl();
            }
            else
            {
                ColorSpecCollX = ColorSpecColl;
            }

            // Only the first spec with this ColorType is returned; any later duplicates are never
            // seen here.
            AplColorSpec colorSpec = ColorSpecCollX.FirstOrDefault(colorSpec => colorSpec.ColorType == colorType);

            if (colorSpec == null)
            {
                // user forgot to add new color
                colorSpec = GetDefaultColorSpecColl().FirstOrDefault(colorSpec => colorSpec.ColorType == colorType);
            }

            return colorSpec;
        }

        /// <summary>
        /// Merges defaults into an existing set without overwriting anything. Every default whose
        /// ColorType is absent is appended at the end, and specs already present keep their colors.
        /// Example: a set lacking Undefined Name gains that default entry and keeps its own Comment
        /// color. The set is changed in place and returned, and its lookup is rebuilt; that rebuild
        /// throws on duplicate syntax types.
        /// </summary>
        public static AplColorSet UpdateAplColorSet(AplColorSet aplColorSet)
        {
            // update selected colorset with a non-disruptive default ColorSpec (add if missing)

            ObservableCollection<AplColorSpec> defaultColorSpecColl = GetDefaultColorSpecColl();

            for (int I = 0; I < defaultColorSpecColl.Count; I++)
            {
                // Matching is by ColorType only, so an existing spec with the same ColorType
                // blocks the default even if its syntax type differs.
                if (aplColorSet.ColorSpecColl.FirstOrDefault (colorSpec => colorSpec.ColorType == defaultColorSpecColl[I].ColorType) == null)
                {
                    aplColorSet.ColorSpecColl.Add (defaultColorSpecColl[I]);
                }
            }

            // Rebuilding here makes the newly appended syntax specs reachable through
            // GetAplColorSpecFromSynType.
            aplColorSet.CreateAplColorSpecArrayInSynTypeOrder();
            return aplColorSet;
        }

        /// <summary>
        /// Delegates to the shared Tools helper. Before relying on the syntax lookup of a set read
        /// back by DeSerializeFromXML, pass it through UpdateAplColorSet or
        /// GetAplColorSpecFromSynType.
        /// </summary>
        public static string SerializeToXML(AplColorSet acs)
        {
            return Tools.SerializeToXML(acs);

        } //SerializeToXML(AplColorSet acs)

        public static AplColorSet DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplColorSet>(s);

        } //DeSerializeFromXML(string s)

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers pass property names explicitly; CallerMemberName fills the name only when the
        /// argument is omitted. The null-conditional call skips raising when there are no
        /// subscribers.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
