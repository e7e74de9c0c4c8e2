using System.Windows;

using global::SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
  /// <summary>
  /// Creates UI controls for Shapes.
  /// </summary>
  public partial class UIManager : ICustomControlFactory
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance and registers it with the UI manager of
    /// the specified workbook set.
    /// </summary>
    /// <param name="workbookSet">
    /// Associated workbook set.
    /// </param>
    protected UIManager(IWorkbookSet workbookSet)
    {
      // The registry supplies the UI manager shared by this workbook set, so every instance built
      // for the same set talks to the same manager.
      _uiManager = UIManagerRegistry.GetUIManager(workbookSet);
      // Registration happens in the base constructor, before a subclass constructor body runs, so
      // CreateCustomControl overrides must not rely on subclass fields being set yet.
      _uiManager.SetCustomControlFactory(this);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns object rather than FrameworkElement, passing through whatever the virtual factory
    /// yields, including null.
    /// </summary>
    private object CreateControlObject(IShape shape)
    {
      return CreateCustomControl(shape);
    }

    #endregion

    #region Methods - public virtual

    /// <summary>
    /// Returns a <see cref="FrameworkElement"/> corresponding to the
    /// specified shape (or null when unable to do so).
    /// </summary>
    /// <param name="shape">
    /// <see cref="IShape"/> being rendered.
    /// </param>
    /// <returns>
    /// The <see cref="FrameworkElement"/> corresponding to the specified
    /// shape, or null when no suitable control could be found.
    /// </returns>
    public virtual FrameworkElement CreateCustomControl(IShape shape)
    {
      // Null means no custom element for this shape; subclasses override to supply one.
      return null;
    }

    #endregion
  }
}
