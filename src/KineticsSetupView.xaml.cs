/*
 * Code-behind for the kinetics setup view. It numbers the method stage table rows from 1 and opens
 * a button's context menu on a left click. When text changes, it also refreshes the method grid's
 * default collection view and selects the first remaining row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// Interaction logic for KineticsSetupView.xaml
    /// </summary>
    public partial class KineticsSetupView : UserControl
    {
        public KineticsSetupView()
        {
            InitializeComponent();
           
        }

        private void KineticsMethodStageTable_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                var cm = button.ContextMenu;
                if (cm != null)
                {
                    // Setting the placement target positions the menu at the clicked button.
                    cm.PlacementTarget = button;
                    cm.IsOpen = true;
                }
            }
            // The click is marked handled even when the button has no context menu.
            e.Handled = true;
        }

        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Refresh reapplies the default view's filter and sort, and the first remaining row is
            // then selected if any rows are left.
            CollectionViewSource.GetDefaultView(MethodDataGrid.ItemsSource).Refresh();
            if (MethodDataGrid.Items.Count > 0)
            {
                MethodDataGrid.SelectedIndex = 0;
            }
        }
    }
}
