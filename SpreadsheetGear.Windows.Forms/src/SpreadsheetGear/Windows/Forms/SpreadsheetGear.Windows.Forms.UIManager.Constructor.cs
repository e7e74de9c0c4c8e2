/*
 * Constructs the UIManager from a workbook set and hands back custom controls as plain objects.
 */
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms;

public partial class UIManager : 帱
{
    #region Implementation

    #region CreateCustomControl
    private object CreateCustomControlObject(SpreadsheetGear.Shapes.IShape shape) => CreateCustomControl(shape);
    #endregion

    #endregion
    #region constructor
    protected UIManager(IWorkbookSet workbookSet) : base()
    {
        this._uiManager = 爂.__nd3d5aef8d9089b9a45e08a37(workbookSet);
        // Passes this instance to the object just stored in the field, so it is set first.
        this._uiManager.__nd3d5aef8d9089b9a45e08a37((帱)this);
    }

    #endregion
}
