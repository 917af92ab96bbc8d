using Garretor.Dispenser.Enums;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessReports
{
    public interface IProcessReportManager
    {
        /// <summary>
        /// Later queries read the given database file; null means this machine's database.
        /// </summary>
        void SwitchDispDatas(string file = null);

        /// <summary>
        /// True when the current database holds the process data table with its columns.
        /// </summary>
        Task<bool> CheckProcessDatabase();

        /// <summary>
        /// Puts the row of device <paramref name="name"/> at <paramref name="index"/>: parts (OK + NG)
        /// and yield per segment of 180 minutes, a day, a week, a month or the whole period.
        /// </summary>
        Task<(DataTable, DataTable)> GetProcessReport(DataTable product, DataTable yield, DateTime start, DateTime end, ReportSegmentType status, string name, int index = 0);

        /// <summary>
        /// As GetProcessReport, with segments of one hour in the first mode.
        /// </summary>
        Task<(DataTable, DataTable)> GetUPHReport(DataTable product, DataTable yield, DateTime start, DateTime end, ReportSegmentType status, string name, int index = 0);

        /// <summary>
        /// Unit id, NG count and parts per unit, and a last row with the sums.
        /// </summary>
        Task<DataTable> GetProcessUnitReport(DateTime start, DateTime end);

        /// <summary>
        /// Adds the sum (product) or overall yield (yield) as a last column and a last row.
        /// </summary>
        (DataTable, DataTable) UpdateTablesStatistics(DataTable product, DataTable yield);
    }
}
