/*
 * Builds a one-series line chart of daily balances between two days inclusive. Entries that share
 * a day are summed, and days without play are filled with zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DalriRia.Models;
using Microcharts;

namespace DalriRia.ViewModels.MicochartModel
{
    public static class ChartData
    {
        /// <summary>
        /// The balance chart: one entry a day from StartDay to EndDay (0 on days without play)
        /// </summary>
        public static List<Chart> GetGraphData(List<CareerGraphData> graphData, string reportType, DateTime StartDay, DateTime EndDay)
        {
            // The keys are the records' Date strings, so they must be in MM/dd/yyyy form to match;
            // a null list gives an all-zero chart.
            var balances = (graphData ?? new List<CareerGraphData>()).ToLookup(g => g.Date, g => g.Balance);
            var entries = new List<ChartEntry>();
            for (var day = StartDay.Date; day <= EndDay.Date; day = day.AddDays(1))
            {
                // A missing day yields an empty group whose Sum is 0; two records of 50 and -20 on
                // one day plot 30.
                float balance = (float)balances[day.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)].Sum();
                entries.Add(new ChartEntry(balance) { Label = day.ToString("MM/dd", CultureInfo.InvariantCulture), ValueLabel = balance.ToString("0.##", CultureInfo.InvariantCulture) });
            }
            return new List<Chart> { new LineChart { Entries = entries } };
        }
    }
}
