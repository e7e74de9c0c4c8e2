/*
 * Supplies the theme base with its two style dictionaries; each factory call returns a fresh
 * instance because the base builds new dictionaries on every resource update.
 */
namespace Xceed.Wpf.ListBox.Themes.Metro
{
  public class MetroDarkThemeResourceDictionary : MetroThemeResourceDictionaryBase
  {
    public MetroDarkThemeResourceDictionary()
    {
    }

    override internal MetroStylesBase CreateImplicitDictionaryCore()
    {
      return new MetroDarkThemeImplicitStyles();
    }

    override internal MetroStylesBase CreateExplicitDictionaryCore()
    {
      return new MetroDarkThemeExplicitStyles();
    }
  }
}
