/*
 * Code-behind for the kinetics run grid. It copies the grid's selection into the view model and
 * keeps the last selected row in view. When the grid loads, its columns are resized to fit, and a
 * right-click on a row makes the row's context menu commands re-evaluate whether they can run.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pegasus.Client.Core.ViewObjects;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// Interaction logic for KineticsRunView.xaml
    /// </summary>
    public partial class KineticsRunView : UserControl
    {
        public KineticsRunView()
        {
            InitializeComponent();
        }

        private void PcDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is KineticsRunViewModel viewModel)
            {
                // The cast requires every selected item to be a KineticsSpectralData; any other
                // item type throws.
                viewModel.SelectedSpectralDataList = PcDataGrid.SelectedItems.Cast<KineticsSpectralData>().ToList();
            }
            if (PcDataGrid.SelectedItem != null)
            {
                // A non-null SelectedItem means at least one item is selected, so Count - 1 is a
                // valid index.
                PcDataGrid.ScrollIntoView(PcDataGrid.SelectedItems[PcDataGrid.SelectedItems.Count - 1]);
            }
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null) return;
            foreach (var column in dataGrid.Columns)
            {
                // Collapsing the width and forcing a layout pass before switching to Auto makes
                // each column re-measure its current content instead of keeping an earlier width.
                column.Width = 0d;
                dataGrid.UpdateLayout();
                column.Width = new DataGridLength(1d, DataGridLengthUnitType.Auto);
            }
        }

        private void RightClick_OnHandler(object sender, MouseButtonEventArgs e)
        {
            var dataGridRow = (sender as DataGridRow);
            if (dataGridRow == null)
            {
                return;
            }

            var contextMenu = dataGridRow.ContextMenu;
            if (contextMenu == null)
            {
                return;
            }

            // Commands are refreshed only when the menu can be shown.
            if (contextMenu.Visibility != Visibility.Visible)
            {
                return;
            }

            foreach (var item in contextMenu.Items)
            {
                // Each item must be a MenuItem whose Command is either null or a Prism
                // DelegateCommand, because both casts are hard casts; a null command is skipped by
                // the ?. call.
                var command = ((MenuItem)item).Command;
                var delegateCommand = (Prism.Commands.DelegateCommand)command;
                delegateCommand?.RaiseCanExecuteChanged();
            }
        }
    }
}
