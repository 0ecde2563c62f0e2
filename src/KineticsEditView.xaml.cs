using System.Windows.Controls;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// Interaction logic for KineticsEditView.xaml
    /// </summary>
    public partial class KineticsEditView : UserControl
    {
        public KineticsEditView()
        {
            InitializeComponent();
        }
    }
}
