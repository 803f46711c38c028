/*
 * Loads whitespace- or comma-separated text files into DataTables. TextData.Load makes columns
 * before numeric_from strings and the rest doubles, then parses each non-blank line into one row.
 * The three public loaders only supply the column names and the first numeric column. The first
 * parse error stops the whole load with a FormatException naming the 1-based line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ContourMap
{
    /// <summary>
    /// 读取以空白或逗号分隔的文本数据文件，跳过空行；字段数不符或数值无法识别时抛出 FormatException
    /// </summary>
    internal static class TextData
    {
        /// <summary>
        /// Empty entries are dropped, so a run of these characters counts as one separator: "1, 2"
        /// and "1  2" both give two fields.
        /// </summary>
        private static readonly char[] separators = new char[] { ' ', '\t', ',' };

        /// <param name="numeric_from">从该字段起应为数值</param>
        internal static DataTable Load(string path, string[] columns, int numeric_from)
        {
            DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(path));
            for (int i = 0; i < columns.Length; i++)
                dt.Columns.Add(columns[i], i < numeric_from ? typeof(string) : typeof(double));

            string[] lines = File.ReadAllLines(path, Encoding.Default);
            for (int n = 0; n < lines.Length; n++)
            {
                // A line holding only separators splits to no fields and is skipped rather than
                // rejected.
                string[] fields = lines[n].Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                    continue;
                // A line with extra or missing fields aborts the load; the message shows n + 1
                // because n is zero-based.
                if (fields.Length != columns.Length)
                    throw new FormatException(string.Format("第{0}行应有{1}个数据: {2}", n + 1, columns.Length, lines[n]));

                DataRow row = dt.NewRow();
                for (int i = 0; i < columns.Length; i++)
                {
                    // Numbers are parsed with the invariant culture, so "1,5" is never read as one
                    // and a half; the comma has already split it into two fields.
                    double value;
                    if (i < numeric_from)
                        row[i] = fields[i];
                    else if (double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        row[i] = value;
                    else
                        throw new FormatException(string.Format("第{0}行数据不是数值: {1}", n + 1, fields[i]));
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
    }

    /// <summary>
    /// 采样数据文件：每行 X Y Z
    /// </summary>
    public static class SamplingData
    {
        public static DataTable Load(string path)
        {
            return TextData.Load(path, new string[] { "X", "Y", "Z" }, 0);
        }
    }

    /// <summary>
    /// 断层线文件：每行 线ID 横坐标 纵坐标，同一线ID的点依次连成一条断层线
    /// </summary>
    public static class FaultLines
    {
        public static DataTable Load(string path)
        {
            return TextData.Load(path, new string[] { "线ID", "横坐标", "纵坐标" }, 1);
        }
    }

    /// <summary>
    /// 边界文件：每行 横坐标 纵坐标，依次连成边界多边形
    /// </summary>
    public static class Boundary
    {
        public static DataTable Load(string path)
        {
            return TextData.Load(path, new string[] { "横坐标", "纵坐标" }, 0);
        }
    }
}
