/*
 * Reads the first sheet of an Excel workbook into a DataTable through ExcelDataReader. All rows
 * are first buffered as object arrays, because a column's type can only be chosen after every data
 * row has been inspected. The first row supplies the column names, and the remaining rows become
 * table rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ExcelDataReader;

namespace Utilities.DataConvert
{
    /// <summary>
    /// Excel 文件读取（读取交给 ExcelDataReader）
    /// </summary>
    public static class Excell
    {
        /// <summary>
        /// 读取第一个工作表：首行为列名，全为数值的列类型为 double，其余为 string
        /// </summary>
        public static DataTable ExcellToDataTable(string path)
        {
            List<object[]> rows = new List<object[]>();
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = reader.GetValue(i);
                    }
                    rows.Add(values);
                }
            }

            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(path));
            if (rows.Count == 0)
            {
                return table;
            }

            object[] header = rows[0];
            for (int i = 0; i < header.Length; i++)
            {
                // A column is double only if every non-empty cell below the header is a double. A
                // single text cell makes it string, and a column with no data rows stays double.
                bool is_number = true;
                for (int r = 1; r < rows.Count; r++)
                {
                    object value = (i < rows[r].Length) ? rows[r][i] : null;
                    if (value != null && value != DBNull.Value && !(value is double))
                    {
                        is_number = false;
                    }
                }
                string name = (header[i] == null) ? "" : header[i].ToString();
                // Blank header cells get generated names, e.g. Column3 for index 2, while Caption
                // keeps the raw header text, empty included.
                DataColumn column = new DataColumn(name == "" ? "Column" + (i + 1) : name, is_number ? typeof(double) : typeof(string));
                column.Caption = name;
                table.Columns.Add(column);
            }

            for (int r = 1; r < rows.Count; r++)
            {
                DataRow row = table.NewRow();
                // Cells beyond the header width are dropped, and a short row leaves its remaining
                // columns unset.
                for (int i = 0; i < header.Length && i < rows[r].Length; i++)
                {
                    object value = rows[r][i];
                    if (value == null)
                    {
                        row[i] = DBNull.Value;
                    }
                    else
                    {
                        // In string columns every value, numbers included, is stored as its
                        // ToString text.
                        row[i] = (table.Columns[i].DataType == typeof(double)) ? value : value.ToString();
                    }
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
