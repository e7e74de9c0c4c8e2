/*
 * The default custom control hook returns null for every shape; subclasses may override it.
 */
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms;

public partial class UIManager
{
    public virtual Control CreateCustomControl(SpreadsheetGear.Shapes.IShape shape) { return null; }
}
