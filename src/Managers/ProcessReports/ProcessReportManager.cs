/*
 * Builds report tables of process records: parts and yield per device and time segment, and NG and
 * parts per unit. Queries go to a read-only SQLite file chosen with SwitchDispDatas, or to the
 * local database when none is chosen. Each query takes the current connection when it is called
 * and then runs on a pool task. GetProcessReport or GetUPHReport is called once per device to add
 * one row to caller-owned tables, and the first call creates the columns. UpdateTablesStatistics
 * is then called once, and it sums those rows using the OK counts that each call kept in OkCounts.
 */
using FreeSql;
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Garretor.Dispenser.Managers.ProcessReports
{
    /// <summary>
    /// Counts the process records by device and time segment, and by unit, on this machine's
    /// database or on a chosen copy of another machine's.
    /// </summary>
    public class ProcessReportManager : IProcessReportManager
    {
        /// <summary>
        /// The OK count per segment of each yield row made here, so that the statistics add exact
        /// counts rather than ones recovered from yields rounded to two decimals.
        /// </summary>
        private static readonly ConditionalWeakTable<DataRow, int[]> OkCounts = new ConditionalWeakTable<DataRow, int[]>();

        private readonly IFreeSql _localFreeSql;
        /// <summary>
        /// Null while no file is chosen, so CurrentFreeSql falls back to the local database.
        /// </summary>
        private IFreeSql _fileFreeSql;

        public ProcessReportManager(IFreeSql freeSql)
        {
            _localFreeSql = freeSql;
        }

        private IFreeSql CurrentFreeSql => _fileFreeSql ?? _localFreeSql;

        public void SwitchDispDatas(string file = null)
        {
            // The previous file connection is released before it is replaced; passing null returns
            // to the local database.
            _fileFreeSql?.Dispose();
            _fileFreeSql = null;
            if (file != null)
            {
                // Read-only, so a missing file is not created and another machine's copy stays as it is.
                var builder = new DbConnectionStringBuilder { ["Data Source"] = file, ["Mode"] = "ReadOnly" };
                _fileFreeSql = new FreeSqlBuilder().UseConnectionString(DataType.Sqlite, builder.ConnectionString).Build();
            }
        }

        public Task<bool> CheckProcessDatabase()
        {
            // Taken before Task.Run, so the task reads the source that was current at call time.
            var freeSql = CurrentFreeSql;
            return Task.Run(() =>
            {
                try
                {
                    // Fails on a file that is not SQLite, without the table or without one of its columns.
                    freeSql.Select<ProcessDataEntity>().Page(1, 1).ToList();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        public Task<(DataTable, DataTable)> GetProcessReport(DataTable product, DataTable yield, DateTime start, DateTime end, ReportSegmentType status, string name, int index = 0)
        {
            return GetReport(product, yield, start, end, status, name, index, TimeSpan.FromMinutes(180));
        }

        public Task<(DataTable, DataTable)> GetUPHReport(DataTable product, DataTable yield, DateTime start, DateTime end, ReportSegmentType status, string name, int index = 0)
        {
            return GetReport(product, yield, start, end, status, name, index, TimeSpan.FromHours(1));
        }

        /// <summary>
        /// Segment i runs from starts[i] up to starts[i + 1], the last one up to and including the
        /// end; a record counts in the segment its end time falls in, when it is OK or NG.
        /// </summary>
        private Task<(DataTable, DataTable)> GetReport(DataTable product, DataTable yield, DateTime start, DateTime end, ReportSegmentType status, string name, int index, TimeSpan block)
        {
            var freeSql = CurrentFreeSql;
            return Task.Run(() =>
            {
                var starts = new List<DateTime>();
                // The Count check gives at least one segment even when start is not before end.
                // For Day1, a start on day D at 10:30 and an end on D+2 at 10:30 give the starts D
                // 10:30, D+1 00:00 and D+2 00:00.
                for (var s = start; starts.Count == 0 || s < end; s = NextSegment(s, status, block))
                {
                    starts.Add(s);
                }
                // The headers are also the column names.
                var format = status == ReportSegmentType.Hour1 ? "MM/dd HH:mm" : status == ReportSegmentType.HalfMonth1 ? "yyyy/MM/dd HH:mm" : "yyyy/MM/dd";
                var headers = starts.Select(s => s.ToString(format, CultureInfo.InvariantCulture)).ToList();
                // Columns are made only on the first call into empty tables, so later calls must
                // produce the same number of segments, or the row cells will not line up.
                if (product.Columns.Count == 0)
                {
                    AddColumns(product, headers, typeof(int));
                }
                if (yield.Columns.Count == 0)
                {
                    AddColumns(yield, headers, typeof(double));
                }

                // The starts are ascending, which BinarySearch needs.
                var bounds = starts.ToArray();
                var parts = new int[bounds.Length];
                var ok = new int[bounds.Length];
                foreach (var record in Query(freeSql, start, end))
                {
                    if (record.ProcessResult != ProcessResultType.OK && record.ProcessResult != ProcessResultType.NG)
                    {
                        continue;
                    }
                    // An exact hit is the segment's own start; otherwise ~i is the first later
                    // start, so ~i - 1 is the segment holding the time. With starts 08:00, 09:00
                    // and 10:00, an end of 09:30 gives ~2 and so i = 1. The query keeps times from
                    // start onward, so i is never below 0.
                    var i = Array.BinarySearch(bounds, record.ProcessEndTime.Value);
                    i = i >= 0 ? i : ~i - 1;
                    parts[i]++;
                    if (record.ProcessResult == ProcessResultType.OK)
                    {
                        ok[i]++;
                    }
                }

                // Column 0 holds the device, so segment i goes to cell i + 1.
                var productRow = product.NewRow();
                var yieldRow = yield.NewRow();
                productRow[0] = name;
                yieldRow[0] = name;
                for (var i = 0; i < bounds.Length; i++)
                {
                    productRow[i + 1] = parts[i];
                    yieldRow[i + 1] = Yield(ok[i], parts[i]);
                }
                // The exact OK counts stay tied to this row and drop out with it, because the
                // table holds its keys weakly.
                OkCounts.Add(yieldRow, ok);
                // Both rows go in at the same index, which UpdateTablesStatistics relies on to
                // pair product and yield rows.
                product.Rows.InsertAt(productRow, index);
                yield.Rows.InsertAt(yieldRow, index);
                return (product, yield);
            });
        }

        public Task<DataTable> GetProcessUnitReport(DateTime start, DateTime end)
        {
            var freeSql = CurrentFreeSql;
            return Task.Run(() =>
            {
                var table = new DataTable();
                table.Columns.Add("UnitId", typeof(string));
                table.Columns.Add("NG", typeof(int));
                table.Columns.Add("Parts", typeof(int));
                int ngSum = 0, partsSum = 0;
                // A unit whose records are neither OK nor NG still gets a row, with zeros.
                foreach (var unit in Query(freeSql, start, end).GroupBy(r => r.UnitId).OrderBy(g => g.Key, StringComparer.Ordinal))
                {
                    var ng = unit.Count(r => r.ProcessResult == ProcessResultType.NG);
                    var parts = ng + unit.Count(r => r.ProcessResult == ProcessResultType.OK);
                    table.Rows.Add(unit.Key, ng, parts);
                    ngSum += ng;
                    partsSum += parts;
                }
                // The sum row; the screen writes its label into the first cell.
                table.Rows.Add(string.Empty, ngSum, partsSum);
                return table;
            });
        }

        /// <summary>
        /// Meant to run once, after every device row is in; it appends a column and a row to each
        /// table.
        /// </summary>
        public (DataTable, DataTable) UpdateTablesStatistics(DataTable product, DataTable yield)
        {
            // A multi search without any good file leaves the tables without columns.
            if (product.Columns.Count == 0)
            {
                // Without headers, only the Device column exists, and the loops below find no
                // segment cells.
                AddColumns(product, new string[0], typeof(int));
            }
            if (yield.Columns.Count == 0)
            {
                AddColumns(yield, new string[0], typeof(double));
            }

            // Parts and OK counts per cell, with the row sums in the last column and the column sums
            // in the last row; the OK counts are those kept when each row was made.
            int rows = product.Rows.Count, columns = product.Columns.Count;
            // Row index rows is the sum row and column index columns is the sum column; column 0
            // stays unused.
            var parts = new int[rows + 1, columns + 1];
            var ok = new int[rows + 1, columns + 1];
            for (var r = 0; r < rows; r++)
            {
                OkCounts.TryGetValue(yield.Rows[r], out var okCounts);
                for (var c = 1; c < columns; c++)
                {
                    var p = Convert.ToInt32(product.Rows[r][c]);
                    // c - 1, because the kept counts have no entry for the Device column.
                    var o = okCounts[c - 1];
                    parts[r, columns] += p;
                    parts[rows, c] += p;
                    parts[rows, columns] += p;
                    ok[r, columns] += o;
                    ok[rows, c] += o;
                    ok[rows, columns] += o;
                }
            }

            product.Columns.Add("Sum", typeof(int));
            yield.Columns.Add("Yield", typeof(double));
            // The new row sits at index rows, and only it and the new column are written; the
            // segment cells are left as they were.
            product.Rows.Add(product.NewRow());
            yield.Rows.Add(yield.NewRow());
            product.Rows[rows][0] = string.Empty;
            yield.Rows[rows][0] = string.Empty;
            for (var r = 0; r <= rows; r++)
            {
                for (var c = 1; c <= columns; c++)
                {
                    if (r == rows || c == columns)
                    {
                        product.Rows[r][c] = parts[r, c];
                        // Overall yields come from summed counts. With 90 OK of 100 and 45 OK of
                        // 50, the corner is 135 / 150 = 90.00.
                        yield.Rows[r][c] = Yield(ok[r, c], parts[r, c]);
                    }
                }
            }
            return (product, yield);
        }

        private static List<ProcessDataEntity> Query(IFreeSql freeSql, DateTime start, DateTime end)
        {
            // Both bounds are inclusive, so a record ending exactly at end counts in the last
            // segment. A null end time never matches.
            return freeSql.Select<ProcessDataEntity>().Where(w => w.ProcessEndTime >= start && w.ProcessEndTime <= end).ToList();
        }

        /// <summary>
        /// Hour1 steps by block: 180 minutes for the process report and one hour for UPH. Day, week
        /// and month step from midnight or the first of the month, so only the first segment can be
        /// partial. Week1 counts seven days from the start's date, not from a fixed weekday.
        /// </summary>
        private static DateTime NextSegment(DateTime start, ReportSegmentType status, TimeSpan block)
        {
            switch (status)
            {
                case ReportSegmentType.Hour1:
                    return start + block;
                case ReportSegmentType.Day1:
                    return start.Date.AddDays(1);
                case ReportSegmentType.Week1:
                    return start.Date.AddDays(7);
                case ReportSegmentType.Month1:
                    return new DateTime(start.Year, start.Month, 1).AddMonths(1);
                // HalfMonth1 returns MaxValue, which ends the loop after one segment spanning the
                // whole period.
                default:
                    return DateTime.MaxValue;
            }
        }

        private static void AddColumns(DataTable table, IEnumerable<string> headers, Type type)
        {
            table.Columns.Add("Device", typeof(string));
            foreach (var header in headers)
            {
                table.Columns.Add(header, type);
            }
        }

        private static double Yield(int ok, int parts)
        {
            // A percentage rounded to two decimals, so 2 OK of 3 gives 66.67. Zero parts gives 0
            // instead of dividing by zero.
            return parts == 0 ? 0 : Math.Round(ok * 100.0 / parts, 2);
        }
    }
}
