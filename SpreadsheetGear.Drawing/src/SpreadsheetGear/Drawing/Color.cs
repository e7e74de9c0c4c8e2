/*
 * Wraps a SpreadsheetGear.Color in a value type that converts implicitly to and from both
 * SpreadsheetGear.Color and System.Drawing.Color, so either one can be passed where this type is
 * expected. Channels, flags, hashing and text all come from the wrapped value. Comparisons with a
 * System.Drawing.Color first convert it through GetSpreadsheetGearColor, and conversions back out
 * go through GetDrawingColor. The two switch tables map the same set of named known colors in both
 * directions. Other System.Drawing known colors are carried as plain ARGB values.
 */
namespace SpreadsheetGear.Drawing
{
  /// <summary>
  /// Both constructors are private, so apart from default(Color) every instance comes from FromArgb
  /// or from one of the implicit conversions.
  /// </summary>
  public struct Color
  {
    // SpreadsheetGear.Color instance that handles storing the actual A,R,G,B values.
    SpreadsheetGear.Color _color;

    // Private constructors.
    Color(int argb) { _color = SpreadsheetGear.Color.FromArgb(argb); }
    /// <summary>
    /// Stores the given value as is. The three- and four-argument FromArgb overloads and both
    /// incoming implicit conversions use this constructor.
    /// </summary>
    Color(SpreadsheetGear.Color color) { _color = color; }

    /// <summary>
    /// The channels are read from the wrapped value. There are no setters, so a changed colour
    /// needs a new instance from FromArgb.
    /// </summary>
    public byte A { get { return _color.A; } }
    public byte R { get { return _color.R; } }
    public byte G { get { return _color.G; } }
    public byte B { get { return _color.B; } }

    /// <summary>
    /// These flags depend on how the value was built. GetSpreadsheetGearColor uses FromKnownColor
    /// only for the colors listed in its switch and builds every other color from ARGB.
    /// </summary>
    public bool IsEmpty { get { return _color.IsEmpty; } }
    public bool IsKnownColor { get { return _color.IsKnownColor; } }
    public bool IsSystemColor { get { return _color.IsSystemColor; } }

    /// <summary>
    /// All three typed Equals overloads compare wrapped values with the == operator of
    /// SpreadsheetGear.Color. A System.Drawing.Color argument is converted first.
    /// </summary>
    public bool Equals(Color other)
    {
      return _color == other._color;
    }

    public bool Equals(SpreadsheetGear.Color other)
    {
      return _color == other;
    }

    public bool Equals(System.Drawing.Color other)
    {
      return _color == GetSpreadsheetGearColor(other);
    }

    /// <summary>
    /// A boxed wrapper, SpreadsheetGear.Color or System.Drawing.Color is compared as in the typed
    /// overloads. Null or any other type returns false, because every is-test fails.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is Color)
        return _color == ((Color)obj)._color;
      if (obj is SpreadsheetGear.Color)
        return _color == (SpreadsheetGear.Color)obj;
      // A boxed System.Drawing.Color is unboxed and converted before the comparison, exactly as in
      // Equals(System.Drawing.Color).
      if (obj is System.Drawing.Color)
        return _color == GetSpreadsheetGearColor((System.Drawing.Color)obj);
      return false;
    }

    /// <summary>
    /// Passes the packed ARGB integer unchanged to SpreadsheetGear.Color.FromArgb through the
    /// private int constructor.
    /// </summary>
    public static Color FromArgb(int argb)
    {
      return new Color(argb);
    }

    /// <summary>
    /// The three-part form leaves alpha to SpreadsheetGear.Color.FromArgb; the four-part form
    /// passes it explicitly.
    /// </summary>
    public static Color FromArgb(int red, int green, int blue)
    {
      return new Color(SpreadsheetGear.Color.FromArgb(red, green, blue));
    }

    public static Color FromArgb(int alpha, int red, int green, int blue)
    {
      return new Color(SpreadsheetGear.Color.FromArgb(alpha, red, green, blue));
    }

    public static System.Drawing.Color GetDrawingColor(SpreadsheetGear.Color color)
    {
      // Empty is checked first, then known colors go through the name table, and everything else
      // goes through ARGB. This order keeps an empty value as System.Drawing.Color.Empty instead
      // of turning it into a color built from its ARGB value.
      if (color.IsEmpty)
        return System.Drawing.Color.Empty;
      else if (color.IsKnownColor)
        return GetDrawingColor(color.KnownColorValue);
      else
        return System.Drawing.Color.FromArgb(color.ToArgb());
    }

    public static SpreadsheetGear.Color GetSpreadsheetGearColor(System.Drawing.Color color)
    {
      // Mirrors GetDrawingColor: empty maps to SpreadsheetGear.Colors.Empty, and each listed known
      // color maps to the SpreadsheetGear known color of the same name.
      if (color.IsEmpty)
        return SpreadsheetGear.Colors.Empty;
      else if (color.IsKnownColor)
      {
        // Only the listed colors keep their name. For example, System.Drawing.Color.AliceBlue is a
        // known color but has no case here, so it leaves the switch and is rebuilt from its ARGB
        // value at the final return.
        switch (color.ToKnownColor())
        {
          // Each case builds its result with FromKnownColor instead of ARGB, so the matching name
          // is passed through rather than the channel values.
          case System.Drawing.KnownColor.Transparent: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Transparent);
          case System.Drawing.KnownColor.Black: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Black);
          case System.Drawing.KnownColor.Blue: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Blue);
          case System.Drawing.KnownColor.Brown: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Brown);
          case System.Drawing.KnownColor.Cyan: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Cyan);
          case System.Drawing.KnownColor.DarkGray: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.DarkGray);
          case System.Drawing.KnownColor.Gray: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Gray);
          case System.Drawing.KnownColor.Green: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Green);
          case System.Drawing.KnownColor.LightGray: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.LightGray);
          case System.Drawing.KnownColor.Lime: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Lime);
          case System.Drawing.KnownColor.Magenta: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Magenta);
          case System.Drawing.KnownColor.Orange: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Orange);
          case System.Drawing.KnownColor.Purple: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Purple);
          case System.Drawing.KnownColor.Red: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Red);
          case System.Drawing.KnownColor.White: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.White);
          case System.Drawing.KnownColor.Yellow: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Yellow);
          case System.Drawing.KnownColor.ActiveCaption: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ActiveCaption);
          case System.Drawing.KnownColor.ActiveCaptionText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ActiveCaptionText);
          case System.Drawing.KnownColor.ButtonFace: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ButtonFace);
          case System.Drawing.KnownColor.ButtonHighlight: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ButtonHighlight);
          case System.Drawing.KnownColor.ButtonShadow: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ButtonShadow);
          case System.Drawing.KnownColor.Control: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Control);
          case System.Drawing.KnownColor.ControlDark: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ControlDark);
          case System.Drawing.KnownColor.ControlLight: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ControlLight);
          case System.Drawing.KnownColor.ControlLightLight: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ControlLightLight);
          case System.Drawing.KnownColor.ControlText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ControlText);
          case System.Drawing.KnownColor.GrayText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.GrayText);
          case System.Drawing.KnownColor.Highlight: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Highlight);
          case System.Drawing.KnownColor.HighlightText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.HighlightText);
          case System.Drawing.KnownColor.InactiveCaption: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.InactiveCaption);
          case System.Drawing.KnownColor.InactiveCaptionText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.InactiveCaptionText);
          case System.Drawing.KnownColor.Info: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Info);
          case System.Drawing.KnownColor.InfoText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.InfoText);
          case System.Drawing.KnownColor.Menu: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Menu);
          case System.Drawing.KnownColor.MenuText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.MenuText);
          case System.Drawing.KnownColor.ScrollBar: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.ScrollBar);
          case System.Drawing.KnownColor.Window: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.Window);
          case System.Drawing.KnownColor.WindowFrame: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.WindowFrame);
          case System.Drawing.KnownColor.WindowText: return SpreadsheetGear.Color.FromKnownColor(SpreadsheetGear.Color.KnownColor.WindowText);
        }
      }
      // Reached by colors that are not known and by known colors that have no case above.
      return SpreadsheetGear.Color.FromArgb(color.ToArgb());
    }

    /// <summary>
    /// Hashes only the wrapped value, just as Equals(Color) compares only the wrapped value.
    /// </summary>
    public override int GetHashCode()
    {
      return _color.GetHashCode();
    }

    /// <summary>
    /// Returns the packed ARGB integer of the wrapped value, the same form that FromArgb(int)
    /// accepts.
    /// </summary>
    public int ToArgb()
    {
      return _color.ToArgb();
    }

    /// <summary>
    /// The text comes from SpreadsheetGear.Color.ToString, not from the System.Drawing.Color
    /// format.
    /// </summary>
    public override string ToString()
    {
      return _color.ToString();
    }

    // Comparison operators
    public static bool operator ==(Color a, Color b) { return a._color == b._color; }
    /// <summary>
    /// Every == here has a matching != with the same operand types, as C# requires. The mixed forms
    /// with System.Drawing.Color convert that side through GetSpreadsheetGearColor before
    /// comparing.
    /// </summary>
    public static bool operator ==(Color a, SpreadsheetGear.Color b) { return a._color == b; }
    public static bool operator ==(Color a, System.Drawing.Color b) { return a._color == GetSpreadsheetGearColor(b); }
    public static bool operator !=(Color a, System.Drawing.Color b) { return a._color != GetSpreadsheetGearColor(b); }
    /// <summary>
    /// With the operands in either order the result matches the Color-first form, because the
    /// System.Drawing.Color side is always the one converted.
    /// </summary>
    public static bool operator ==(System.Drawing.Color a, Color b) { return b._color == GetSpreadsheetGearColor(a); }
    public static bool operator !=(System.Drawing.Color a, Color b) { return b._color != GetSpreadsheetGearColor(a); }
    public static bool operator ==(SpreadsheetGear.Color a, Color b) { return a == b._color; }
    public static bool operator !=(Color a, Color b) { return a._color != b._color; }
    public static bool operator !=(Color a, SpreadsheetGear.Color b) { return a._color != b; }
    public static bool operator !=(SpreadsheetGear.Color a, Color b) { return a != b._color; }

    // Implicit conversion operators
    public static implicit operator SpreadsheetGear.Color(Color color) { return color._color; }
    /// <summary>
    /// A SpreadsheetGear known color that has no case in the table below comes out as Transparent,
    /// not as its ARGB value.
    /// </summary>
    public static implicit operator System.Drawing.Color(Color color) { return GetDrawingColor(color._color); }
    public static implicit operator Color(SpreadsheetGear.Color color) { return new Color(color); }
    /// <summary>
    /// Incoming System.Drawing colors pass through GetSpreadsheetGearColor, so conversions and the
    /// mixed comparisons share one mapping.
    /// </summary>
    public static implicit operator Color(System.Drawing.Color color) { return new Color(GetSpreadsheetGearColor(color)); }

    /// <summary>
    /// Maps each listed SpreadsheetGear known color to the System.Drawing known color of the same
    /// name. The public GetDrawingColor calls it once IsKnownColor is true.
    /// </summary>
    internal static System.Drawing.Color GetDrawingColor(SpreadsheetGear.Color.KnownColor knownColor)
    {
      switch (knownColor)
      {
        case SpreadsheetGear.Color.KnownColor.Transparent: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Transparent);
        case SpreadsheetGear.Color.KnownColor.Black: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Black);
        case SpreadsheetGear.Color.KnownColor.Blue: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Blue);
        case SpreadsheetGear.Color.KnownColor.Brown: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Brown);
        case SpreadsheetGear.Color.KnownColor.Cyan: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Cyan);
        case SpreadsheetGear.Color.KnownColor.DarkGray: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkGray);
        case SpreadsheetGear.Color.KnownColor.Gray: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Gray);
        case SpreadsheetGear.Color.KnownColor.Green: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Green);
        case SpreadsheetGear.Color.KnownColor.LightGray: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightGray);
        case SpreadsheetGear.Color.KnownColor.Lime: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Lime);
        case SpreadsheetGear.Color.KnownColor.Magenta: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Magenta);
        case SpreadsheetGear.Color.KnownColor.Orange: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Orange);
        case SpreadsheetGear.Color.KnownColor.Purple: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Purple);
        case SpreadsheetGear.Color.KnownColor.Red: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Red);
        case SpreadsheetGear.Color.KnownColor.White: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White);
        case SpreadsheetGear.Color.KnownColor.Yellow: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Yellow);
        case SpreadsheetGear.Color.KnownColor.ActiveCaption: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ActiveCaption);
        case SpreadsheetGear.Color.KnownColor.ActiveCaptionText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ActiveCaptionText);
        case SpreadsheetGear.Color.KnownColor.ButtonFace: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace);
        case SpreadsheetGear.Color.KnownColor.ButtonHighlight: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonHighlight);
        case SpreadsheetGear.Color.KnownColor.ButtonShadow: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonShadow);
        case SpreadsheetGear.Color.KnownColor.Control: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
        case SpreadsheetGear.Color.KnownColor.ControlDark: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark);
        case SpreadsheetGear.Color.KnownColor.ControlLight: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);
        case SpreadsheetGear.Color.KnownColor.ControlLightLight: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLightLight);
        case SpreadsheetGear.Color.KnownColor.ControlText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText);
        case SpreadsheetGear.Color.KnownColor.GrayText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GrayText);
        case SpreadsheetGear.Color.KnownColor.Highlight: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);
        case SpreadsheetGear.Color.KnownColor.HighlightText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.HighlightText);
        case SpreadsheetGear.Color.KnownColor.InactiveCaption: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaption);
        case SpreadsheetGear.Color.KnownColor.InactiveCaptionText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText);
        case SpreadsheetGear.Color.KnownColor.Info: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Info);
        case SpreadsheetGear.Color.KnownColor.InfoText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InfoText);
        case SpreadsheetGear.Color.KnownColor.Menu: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Menu);
        case SpreadsheetGear.Color.KnownColor.MenuText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MenuText);
        case SpreadsheetGear.Color.KnownColor.ScrollBar: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ScrollBar);
        case SpreadsheetGear.Color.KnownColor.Window: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
        case SpreadsheetGear.Color.KnownColor.WindowFrame: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowFrame);
        case SpreadsheetGear.Color.KnownColor.WindowText: return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowText);
      }
      // Any value without a case returns Transparent instead of throwing.
      return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Transparent);
    }
  }
}
