/*
 * Provides WPF parts for drop-down controls. BoxManager builds a panel with a tree of check boxes
 * above right-aligned OK and Cancel buttons. Init must run before AddItemsToHost, because Init
 * creates the DropDownItem that AddItemsToHost adds. A flag in BoxManager keeps its check handler
 * from re-entering while one change updates other boxes. ComboBoxDropDownButton lets a hosted
 * combo box hold the drop-down's open state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SpreadsheetGear.Windows.Controls
{
    internal class NamedButton : System.Windows.Controls.Button, 塈
    {
        /// <summary>
        /// Forwards the interface's Name to the element's own Name, so both read and write the same
        /// value.
        /// </summary>
        string 塈.Name { get { return base.Name; } set { base.Name = value; } }
    }

    /// <summary>
    /// A base class for drop downs that show a tree of check boxes with OK and Cancel buttons.
    /// </summary>
    internal abstract partial class BoxManager : 녈
    {
        private NamedButton cancelButton;
        private NamedButton okButton;
        private ITreeView treeView;
        private 尛 dropDownItem;
        private bool updatingCheckBoxes;

        internal NamedButton CancelButton { get { return this.cancelButton; } set { this.cancelButton = value; } }
        internal NamedButton OkButton { get { return this.okButton; } set { this.okButton = value; } }
        internal ITreeView TreeView { get { return this.treeView; } set { this.treeView = value; } }
        internal 尛 DropDownItem { get { return this.dropDownItem; } set { this.dropDownItem = value; } }

        /// <summary>
        /// One handler serves both check and uncheck, so any change runs CheckBox_CheckedChanged.
        /// When the tree view returns no node, nothing is set and null is returned.
        /// </summary>
        internal 巘 AddCheckBoxNode(object A_0, string A_1, bool A_2)
        {
            RoutedEventHandler checkedHandler = new RoutedEventHandler(this.CheckBox_CheckedChanged);
            RoutedEventHandler uncheckedHandler = new RoutedEventHandler(this.CheckBox_CheckedChanged);
            巘 node = this.TreeView.__n21c46a61a5a1bff62d72788a(checkedHandler, uncheckedHandler);
            if (node != null)
            {
                node.__nb1fc52e581a17bb45e0b942f(A_2);
                node.__nb1fc52e581a17bb45e0b942f(A_1);
                node.__nb1fc52e581a17bb45e0b942f(A_0);
            }
            return node;
        }

        #region Initialization
        /// <summary>
        /// Calls base.Init first, then builds the layout. The tree view sits on top and the button
        /// row below it, with OK to the left of Cancel. The 5-unit right margin on OK spaces it
        /// from Cancel.
        /// </summary>
        internal override void Init(뎷 formControl, SpreadsheetGear.ISheet sheet)
        {
            base.Init(formControl, sheet);
            this.TreeView = SpreadsheetControls.NewTreeView();
            this.TreeView.__na51d692a2a39900fb89d01f7();
            this.TreeView.__n3acd49dc108b274cd968b1cf(200d);
            this.TreeView.__n21c46a61a5a1bff62d72788a(200d);
            this.OkButton = this.NewButton("OK", "buttonOK", new Thickness(0, 5, 5, 5));
            this.CancelButton = this.NewButton("Cancel", "buttonCancel", new Thickness(0, 5, 0, 5));
            StackPanel contentStackPanel = new StackPanel();
            contentStackPanel.HorizontalAlignment = HorizontalAlignment.Right;
            contentStackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            contentStackPanel.Children.Add(this.OkButton);
            contentStackPanel.Children.Add(this.CancelButton);
            StackPanel b = new StackPanel();
            b.Children.Add((UIElement)(object)this.TreeView);
            b.Children.Add(contentStackPanel);
            // The whole panel is handed to a base member, and what it returns is kept as the
            // single drop-down item.
            this.DropDownItem = this.hl(b);
        }
        #endregion

        internal virtual void AddItemsToHost()
        {
            this.hi().__nc2d5df78c1455fd4954029ed((object)this.hl());
            this.hi().__nc2d5df78c1455fd4954029ed((object)this.DropDownItem);
        }

        private NamedButton NewButton(string A_0, string A_1, Thickness A_2)
        {
            NamedButton b = new NamedButton()
            {
                Content = A_0,
                Name = A_1,
                Margin = A_2,
                Width = 75d,
                Height = 23d,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            b.Click += this.Button_Click;
            return b;
        }

        /// <summary>
        /// Either button closes the drop down. Only the button named "buttonOK" also passes the
        /// sender on to the base member, so renaming that button stops OK from acting.
        /// </summary>
        private void Button_Click(object A_0, RoutedEventArgs A_1)
        {
            NamedButton a = A_0 as NamedButton;
            this.IsDropDownOpen = false;
            if (a.Name == "buttonOK") this.hj(A_0);
        }

        /// <summary>
        /// The flag is set while the two calls on the node run, because they can check or uncheck
        /// other boxes and raise this same handler again. The node is read from the check box's
        /// Tag.
        /// </summary>
        private void CheckBox_CheckedChanged(object A_0, RoutedEventArgs A_1)
        {
            if (this.hk() || this.updatingCheckBoxes)
                return;
            this.updatingCheckBoxes = true;
            CheckBox checkBox = A_1.OriginalSource as CheckBox;
            if (checkBox != null)
            {
                巘 node = checkBox.Tag as 巘;
                伾.__n21c46a61a5a1bff62d72788a(node);
                伾.__nd3d5aef8d9089b9a45e08a37(node);
            }
            this.updatingCheckBoxes = false;
        }
    }

    /// <summary>
    /// A drop down button that hosts a combo box.
    /// </summary>
    internal class ComboBoxDropDownButton : DropDownButton
    {
        private ComboBox dropDownComboBox;
        internal ComboBox DropDownComboBox { get { return this.dropDownComboBox; } set { this.dropDownComboBox = value; } }

        internal override bool IsDropDownEnabled { get { return !((㙃)this.UIManager).__nc7445d8d9791d5c6b618d16d(); } }
        internal override bool IsDropDownOpen
        {
            // The combo box's own open state is the single source for this property.
            get { return this.DropDownComboBox.IsDropDownOpen; }
            set
            {
                // Acts only on a real change. Opening moves focus to the combo box, so keyboard
                // input reaches its list.
                if (this.IsDropDownOpen != value)
                {
                    this.DropDownComboBox.IsDropDownOpen = value;

                    // Give focus to the combobox
                    if (value) this.DropDownComboBox.Focus();
                }
            }
        }

        /// <summary>
        /// Calls base.Init first, so CanvasContent exists before the combo box is added to it.
        /// </summary>
        internal override void Init(뎷 formControl, SpreadsheetGear.ISheet sheet)
        {
            base.Init(formControl, sheet);
            this.DropDownComboBox = new LegacyStyleComboBox();
            // Both events refresh the shared open state, so closes started by the combo box
            // itself, such as Escape or a click elsewhere, are noticed too.
            this.DropDownComboBox.DropDownClosed += this.ComboBox_DropDownClosed;
            this.DropDownComboBox.DropDownOpened += this.ComboBox_DropDownOpened;
            this.CanvasContent.Children.Add(this.DropDownComboBox);
        }

        private void ComboBox_DropDownClosed(object A_0, EventArgs A_1)
        {
            this.UpdateDropDownOpenState();
        }

        private void ComboBox_DropDownOpened(object A_0, EventArgs A_1)
        {
            this.UpdateDropDownOpenState();
        }

        internal class LegacyStyleComboBox : ComboBox
        {
            public override void OnApplyTemplate()
            {
                base.OnApplyTemplate();
            }
        }
    }
}
