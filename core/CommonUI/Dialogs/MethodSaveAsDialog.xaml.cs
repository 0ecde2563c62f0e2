/*
 * Code-behind of the save-as dialog's view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Pegasus.Client.Core.CommonUI.Dialogs
{
    public partial class MethodSaveAsDialog : UserControl
    {
        public MethodSaveAsDialog()
        {
            InitializeComponent();
        }
    }
}
