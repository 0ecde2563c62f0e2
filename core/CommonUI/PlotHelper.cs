/*
 * Builds the OxyPlot model for an absorbance-over-concentration curve and marks a measured point
 * on it with guide lines.
 */
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;

namespace Pegasus.Client.Core.CommonUI.PlotHelper
{
    public static class ChartObjectFactory
    {
        /// <summary>A curve of absorbance over concentration.</summary>
        public static PlotModel CreateKineticsCurvePlotModel()
        {
            var model = new PlotModel();
            // The bottom axis carries concentration and the left axis absorbance, matching the X
            // and Y the guides use.
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left });
            return model;
        }

        /// <summary>Marks a measured point with dashed guides to both axes.</summary>
        public static void AddMeasurementPointGuides(this PlotModel model, double concentration, double absorbance)
        {
            model.Annotations.Add(new PointAnnotation { X = concentration, Y = absorbance });
            // MaximumY stops the dashed line at the point, so for (2, 0.5) it rises from the
            // bottom of the plot to 0.5 at x = 2; the next line likewise runs from the left edge
            // to x = 2.
            model.Annotations.Add(new LineAnnotation { Type = LineAnnotationType.Vertical, X = concentration, MaximumY = absorbance, LineStyle = LineStyle.Dash });
            model.Annotations.Add(new LineAnnotation { Type = LineAnnotationType.Horizontal, Y = absorbance, MaximumX = concentration, LineStyle = LineStyle.Dash });
        }
    }
}
