/*
 * A Button whose explicit IControlPrivate.Name reads and writes the control's own Name.
 */
#pragma warning disable CS1591

using System.Windows.Forms;

internal class ItemListPicker : Button, IControlPrivate
{
  string IControlPrivate.Name
  {
    get { return base.Name;  }
    set { base.Name = value; }
  }
}

#pragma warning restore CS1591
