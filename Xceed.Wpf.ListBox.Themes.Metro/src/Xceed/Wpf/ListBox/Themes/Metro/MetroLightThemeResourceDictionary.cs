/*
 * Gives the theme base its implicit and explicit style dictionaries, returning a new instance on
 * each call because every resource update rebuilds them.
 */
namespace Xceed.Wpf.ListBox.Themes.Metro
{
  public class MetroLightThemeResourceDictionary : MetroThemeResourceDictionaryBase
  {
    public MetroLightThemeResourceDictionary()
    {
    }

    override internal MetroStylesBase CreateImplicitDictionaryCore()
    {
      return new MetroLightThemeImplicitStyles();
    }

    override internal MetroStylesBase CreateExplicitDictionaryCore()
    {
      return new MetroLightThemeExplicitStyles();
    }
  }
}
