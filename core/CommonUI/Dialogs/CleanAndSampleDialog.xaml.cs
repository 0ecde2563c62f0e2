/*
 * Code-behind of the clean-and-sample dialog's view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Pegasus.Client.Core.CommonUI.Dialogs
{
    public partial class CleanAndSampleDialog : UserControl
    {
        public CleanAndSampleDialog()
        {
            InitializeComponent();
        }
    }
}
