namespace Ident.Run.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Ident.Infrastructure.TransferObjects;
    using System.Windows.Data;

    /// <summary>
    /// Passes curves through to charts and converts charts back into <see cref="CurveDataTO"/> objects
    /// </summary>
    public class CurveToChartConverter : IValueConverter
    {
        /// <summary>
        /// Returns the value unchanged.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The given value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Curves need no conversion toward the chart, so the value goes through unchanged.
            return value;
        }

        /// <summary>
        /// Convert chart to curve.
        /// </summary>
        /// <param name="value">The chart to convert.</param>
        /// <param name="targetType">The target type to convert to (IEnumerable&lt;<see cref="CurveDataTO"/>&gt;).</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture to use.</param>
        /// <returns>An IEnumerable&lt;<see cref="CurveDataTO"/>&gt;.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Entries that are not curves are dropped. A list with no curves gives an empty list,
            // not null.
            if (value is IEnumerable<ChartDataTO> chartList)
            {
                List<CurveDataTO> curveList = new List<CurveDataTO>();
                foreach (ChartDataTO chart in chartList)
                {
                    if (chart is CurveDataTO curve)
                    {
                        curveList.Add(curve);
                    }
                }

                // A new list is returned, so later changes to the source collection do not affect
                // it.
                return curveList;
            }

            // A single curve is returned as it is.
            if (value is CurveDataTO)
            {
                return value;
            }

            // Null or any other type gives null.
            return null;
        }
    }
}
