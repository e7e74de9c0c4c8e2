/*
 * Builds the theme's resources as one merged dictionary chosen by the style usage mode, with a
 * single accent brush placed into the explicit styles. The accent comes from AccentBrush if set;
 * otherwise from AccentColor, mapped through a fixed color table or taken from CustomAccentBrush
 * when the color is Custom; and finally from the default color. Each accent setter calls
 * UpdateResources when its change can affect the result, and that method discards all current
 * resources and builds new dictionaries from the abstract factories. The constructor does a first
 * build, so resources exist before any property is set.
 */
using System;
using System.Windows.Media;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Named accents map to fixed colors through GetSolidColorBrushFromAccentColor; Custom has no
  /// color of its own and defers to CustomAccentBrush.
  /// </summary>
  public enum MetroAccentColor
  {
    Gold,
    LightGreen,
    Blue,
    MediumVioletRed,
    Brown,
    DarkRed,
    PaleVioletRed,
    DarkViolet,
    DarkSlateBlue,
    RoyalBlue,
    Teal,
    Green,
    Lime,
    LightSalmon,
    Red,
    DeepPink,
    Purple,
    DeepSkyBlue,
    DarkTurquoise,
    Turquoise,
    YellowGreen,
    DarkYellow,
    Pink,
    LightSeaGreen,
    Orange,
    /// <summary>
    /// Maps to no brush; the default color is used when CustomAccentBrush is null.
    /// </summary>
    Custom
  }

  public abstract class MetroThemeResourceDictionaryBase : ThemeResourceDictionary
  {
    /// <summary>
    /// Key under which the chosen accent brush is stored in the explicit style dictionary on each
    /// rebuild.
    /// </summary>
    private const string MetroAccentColorBrushKey = "MetroAccentColorBrush";

    /// <summary>
    /// Starts as the default accent color, which the constructor assigns directly rather than
    /// through the property setter.
    /// </summary>
    private MetroAccentColor _accentColor;
    private Brush _customAccentBrush;
    /// <summary>
    /// When non-null, this brush takes priority over both AccentColor and CustomAccentBrush.
    /// </summary>
    private Brush _accentBrush;
    
    /// <summary>
    /// Fixed opaque colors, one per named MetroAccentColor member, read only by
    /// GetSolidColorBrushFromAccentColor.
    /// </summary>
    static private Color GoldAccent = Color.FromArgb( 0xFF, 0xF4, 0xB3, 0x00 );
    static private Color LightGreenAccent = Color.FromArgb( 0xFF, 0x78, 0xBA, 0x00 );
    static private Color BlueAccent = Color.FromArgb( 0xFF, 0x26, 0x73, 0xEC );
    static private Color MediumVioletRedAccent = Color.FromArgb( 0xFF, 0xAE, 0x11, 0x3D );
    static private Color BrownAccent = Color.FromArgb( 0xFF, 0x63, 0x2F, 0x00 );
    static private Color DarkRedAccent = Color.FromArgb( 0xFF, 0xB0, 0x1E, 0x00 );
    static private Color PaleVioletRedAccent = Color.FromArgb( 0xFF, 0xC1, 0x00, 0x4F );
    static private Color DarkVioletAccent = Color.FromArgb( 0xFF, 0x72, 0x00, 0xAC );
    static private Color DarkSlateBlueAccent = Color.FromArgb( 0xFF, 0x46, 0x17, 0xB4 );
    static private Color RoyalBlueAccent = Color.FromArgb( 0xFF, 0x00, 0x6A, 0xC1 );
    static private Color TealAccent = Color.FromArgb( 0xFF, 0x00, 0x82, 0x87 );
    static private Color GreenAccent = Color.FromArgb( 0xFF, 0x19, 0x99, 0x00 );
    static private Color LimeAccent = Color.FromArgb( 0xFF, 0x00, 0xC1, 0x3F );
    static private Color LightSalmonAccent = Color.FromArgb( 0xFF, 0xFF, 0x98, 0x1D );
    static private Color RedAccent = Color.FromArgb( 0xFF, 0xFF, 0x2E, 0x12 );
    static private Color DeepPinkAccent = Color.FromArgb( 0xFF, 0xFF, 0x1D, 0x77 );
    static private Color PurpleAccent = Color.FromArgb( 0xFF, 0xAA, 0x40, 0xFF );
    static private Color DeepSkyBlueAccent = Color.FromArgb( 0xFF, 0x1F, 0xAE, 0xFF );
    static private Color DarkTurquoiseAccent = Color.FromArgb( 0xFF, 0x56, 0xC5, 0xFF );
    static private Color TurquoiseAccent = Color.FromArgb( 0xFF, 0x00, 0xD8, 0xCC );
    static private Color YellowGreenAccent = Color.FromArgb( 0xFF, 0x91, 0xD1, 0x00 );
    static private Color OrangeAccent = Color.FromArgb( 0xFF, 0xFF, 0x7D, 0x23 );
    static private Color PinkAccent = Color.FromArgb( 0xFF, 0xFF, 0x76, 0xBC );
    static private Color LightSeaGreenAccent = Color.FromArgb( 0xFF, 0x00, 0xA4, 0xA4 );
    static private Color DarkYellowAccent = Color.FromArgb( 0xFF, 0xE1, 0xB7, 0x00 );    

    /// <summary>
    /// Creates a new brush on each call, so each rebuild that uses a named color gets its own
    /// brush. Returns null for Custom and for any value outside the named members, such as an
    /// integer cast to the enum; PrepareExplicitStyles treats null as a signal to fall back.
    /// </summary>
    static SolidColorBrush GetSolidColorBrushFromAccentColor( MetroAccentColor accentColor )
    {
      SolidColorBrush brush = null;

      switch( accentColor )
      {
        case MetroAccentColor.Gold:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.GoldAccent );
          break;
        case MetroAccentColor.LightGreen:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.LightGreenAccent );
          break;
        case MetroAccentColor.Blue:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.BlueAccent );
          break;
        case MetroAccentColor.MediumVioletRed:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.MediumVioletRedAccent );
          break;
        case MetroAccentColor.Brown:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.BrownAccent );
          break;
        case MetroAccentColor.DarkRed:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DarkRedAccent );
          break;
        case MetroAccentColor.PaleVioletRed:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.PaleVioletRedAccent );
          break;
        case MetroAccentColor.DarkViolet:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DarkVioletAccent );
          break;
        case MetroAccentColor.DarkSlateBlue:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DarkSlateBlueAccent );
          break;
        case MetroAccentColor.RoyalBlue:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.RoyalBlueAccent );
          break;
        case MetroAccentColor.Teal:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.TealAccent );
          break;
        case MetroAccentColor.Green:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.GreenAccent );
          break;
        case MetroAccentColor.Lime:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.LimeAccent );
          break;
        case MetroAccentColor.LightSalmon:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.LightSalmonAccent );
          break;
        case MetroAccentColor.Red:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.RedAccent );
          break;
        case MetroAccentColor.DeepPink:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DeepPinkAccent );
          break;
        case MetroAccentColor.Purple:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.PurpleAccent );
          break;
        case MetroAccentColor.DeepSkyBlue:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DeepSkyBlueAccent );
          break;
        case MetroAccentColor.DarkTurquoise:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DarkTurquoiseAccent );
          break;
        case MetroAccentColor.Turquoise:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.TurquoiseAccent );
          break;
        case MetroAccentColor.YellowGreen:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.YellowGreenAccent );
          break;
        case MetroAccentColor.Orange:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.OrangeAccent );
          break;
        case MetroAccentColor.Pink:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.PinkAccent );
          break;
        case MetroAccentColor.LightSeaGreen:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.LightSeaGreenAccent );
          break;
        case MetroAccentColor.DarkYellow:
          brush = new SolidColorBrush( MetroThemeResourceDictionaryBase.DarkYellowAccent );
          break;
        //Custom accent color is not supported using this method
        //There is no brush defined, user must set a CustomAccentBrush
        case MetroAccentColor.Custom:
          brush = null;
          break;
      }

      return brush;
    }

    /// <summary>
    /// Called on every rebuild, so each override must return a new, uninitialized dictionary; the
    /// base adds resources and merged dictionaries before calling Initialize on it.
    /// </summary>
    internal abstract MetroStylesBase CreateImplicitDictionaryCore();
    internal abstract MetroStylesBase CreateExplicitDictionaryCore();

    /// <summary>
    /// Overrides must not return Custom, because GetDefaultAccentColor throws for it. The base
    /// constructor reads this property, so an override runs before the derived class's constructor
    /// body and cannot rely on fields set there.
    /// </summary>
    virtual protected MetroAccentColor DefaultAccentColor
    {
      get
      {
        return MetroAccentColor.Blue;
      }
    }

    /// <summary>
    /// Guards the last fallback: a Custom default would have no brush of its own, so it fails with
    /// InvalidOperationException instead of yielding a null accent.
    /// </summary>
    private MetroAccentColor GetDefaultAccentColor()
    {
      MetroAccentColor defaultAccentColor = this.DefaultAccentColor;
      if( defaultAccentColor == MetroAccentColor.Custom )
        throw new InvalidOperationException( "DefaultAccentColor cannot return MetroAccentColor.Custom." );

      return defaultAccentColor;
    }

    public Brush AccentBrush
    {
      get
      {
        return this._accentBrush;
      }
      set
      {
        // There is no equality check, so assigning the same brush, or null, still causes a full
        // rebuild. Setting null hands the choice back to AccentColor.
        this._accentBrush = value;

        UpdateResources();
      }
    }

    public MetroAccentColor AccentColor
    {
      get
      {
        return _accentColor;
      }
      set
      {
        // Skips the rebuild when the value is unchanged.
        if( _accentColor == value )
          return;

        _accentColor = value;

        UpdateResources();
      }
    }

    public Brush CustomAccentBrush
    {
      get
      {
        return this._customAccentBrush;
      }
      set
      {
        _customAccentBrush = value;

        // While the accent color is not Custom, this brush has no effect and is only stored. It is
        // applied when AccentColor later changes to Custom, because that setter rebuilds.
        if( _accentColor != MetroAccentColor.Custom )
          return;

        UpdateResources();
      }
    }

    protected MetroThemeResourceDictionaryBase()
    {
      // Assigns the field directly, so only the single UpdateResources call below builds
      // resources; that virtual call runs from the base constructor before any derived constructor
      // body.
      _accentColor = this.GetDefaultAccentColor();
      UpdateResources();
    }

    /// <summary>
    /// Clears this dictionary's own entries and merged dictionaries before adding exactly one newly
    /// built dictionary, so repeated updates never stack old theme copies. In Implicit mode the
    /// added dictionary itself contains the explicit styles; otherwise only the explicit styles are
    /// added.
    /// </summary>
    protected override void UpdateResources()
    {
      base.Clear();
      this.MergedDictionaries.Clear();

      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        MetroStylesBase implicitDictionnary = PrepareImplicitStyles();
        this.MergedDictionaries.Add( implicitDictionnary );
      }
      else
      {
        MetroStylesBase explicitDictionnary = PrepareExplicitStyles();
        this.MergedDictionaries.Add( explicitDictionnary );
      }
    }

    private MetroStylesBase PrepareImplicitStyles()
    {
      // The explicit dictionary is merged in before Initialize, so it is already part of the
      // implicit dictionary when the implicit markup loads.
      MetroStylesBase implicitDictionnary = CreateImplicitDictionaryCore();

      MetroStylesBase explicitDictionnary = PrepareExplicitStyles();
      implicitDictionnary.MergedDictionaries.Add( explicitDictionnary );

      implicitDictionnary.Initialize();
      return implicitDictionnary;
    }

    private MetroStylesBase PrepareExplicitStyles()
    {
      // Picks the accent in this order: AccentBrush; else CustomAccentBrush when AccentColor is
      // Custom, or the mapped color otherwise; else the default color. Example: with AccentBrush
      // null, AccentColor Custom and CustomAccentBrush null, the second step gives null, so the
      // default brush (Blue unless overridden) is used.
      Brush accentBrush = null;
      MetroStylesBase explicitDictionnary = CreateExplicitDictionaryCore();

      if( this.AccentBrush != null )
      {
        accentBrush = this.AccentBrush;
      }

      if(accentBrush == null)
      {
        if( this.AccentColor == MetroAccentColor.Custom )
          accentBrush = this.CustomAccentBrush;
        else
          accentBrush = GetSolidColorBrushFromAccentColor( this.AccentColor );

        if( accentBrush == null )
          accentBrush = GetSolidColorBrushFromAccentColor( this.GetDefaultAccentColor() );
      }

      // The brush is stored before Initialize loads the markup, so the key is already present in
      // the dictionary when its contents load.
      explicitDictionnary.EnsureResource( MetroAccentColorBrushKey, accentBrush );

      explicitDictionnary.Initialize();
      return explicitDictionnary;
    }   
  }
}
