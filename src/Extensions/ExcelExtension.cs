using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Garretor.Dispenser.Extensions
{
    public static class ExcelExtension
    {
        /// <summary>
        /// Writes an .xlsx file, overwriting it: one sheet per entry, and in it each table in turn
        /// (a title row with the TableName, a header row, the rows), a blank row between tables.
        /// </summary>
        public static void ExportMultiTableInMultiSheet(string file, Dictionary<string, DataTable[]> tables)
        {
            var workbook = new XSSFWorkbook();
            var titleStyle = workbook.CreateCellStyle();
            titleStyle.Alignment = HorizontalAlignment.Center;
            foreach (var entry in tables)
            {
                var sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(entry.Key));
                var rowIndex = 0;
                foreach (var table in entry.Value)
                {
                    if (rowIndex > 0)
                    {
                        rowIndex++;
                    }
                    var title = sheet.CreateRow(rowIndex).CreateCell(0);
                    title.SetCellValue(table.TableName);
                    title.CellStyle = titleStyle;
                    // A merged region needs at least two cells.
                    if (table.Columns.Count > 1)
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, table.Columns.Count - 1));
                    }
                    rowIndex++;

                    var header = sheet.CreateRow(rowIndex++);
                    for (var c = 0; c < table.Columns.Count; c++)
                    {
                        header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                    }
                    foreach (DataRow dataRow in table.Rows)
                    {
                        var row = sheet.CreateRow(rowIndex++);
                        for (var c = 0; c < table.Columns.Count; c++)
                        {
                            var value = dataRow[c];
                            var typeCode = Type.GetTypeCode(value.GetType());
                            if (typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal)
                            {
                                row.CreateCell(c).SetCellValue(Convert.ToDouble(value));
                            }
                            else
                            {
                                row.CreateCell(c).SetCellValue(Convert.ToString(value));
                            }
                        }
                    }
                }
            }
            using (var stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }
}
