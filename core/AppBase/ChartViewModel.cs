/*
 * Draws the selected result rows as line series, reading over wavelength. The row source is held
 * by reference, so rows added to it later are drawn on the next PopulateSeries call. The caller
 * fills SelectedSpectralRowIds with row Ids before calling PopulateSeries, and those Ids decide
 * which rows are drawn.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OxyPlot;
using OxyPlot.Series;
using Pegasus.Client.Core.ViewObjects;

namespace Pegasus.Client.Modules.AppBase
{
    /// <summary>The run screen's chart: one series a selected row, its readings over wavelength.</summary>
    public class ChartViewModel
    {
        private readonly IEnumerable<KineticsSpectralData> _rows;

        public ChartViewModel(IEnumerable<KineticsSpectralData> rows)
        {
            _rows = rows;
        }

        public bool IsOverlayMode { get; set; }

        public ObservableCollection<Guid> SelectedSpectralRowIds { get; } = new ObservableCollection<Guid>();

        public PlotModel PlotModel { get; } = new PlotModel();

        public void PopulateSeries()
        {
            PlotModel.Series.Clear();
            foreach (var row in _rows.Where(r => SelectedSpectralRowIds.Contains(r.Id)))
            {
                var series = new LineSeries();
                // Zip stops at the shorter list, so a row with 5 wavelengths and 4 readings gives
                // 4 points.
                series.Points.AddRange(row.Wavelengths.Zip(row.Readings, (wavelength, reading) => new DataPoint(wavelength, reading)));
                PlotModel.Series.Add(series);
            }
            PlotModel.InvalidatePlot(true);
        }
    }
}
