/*
 * Holds one named section of the parameter manager's text file as key and value pairs.
 * ReadParamSet loads the section's lines into memory, ReadParamByName and WriteParamByName work
 * only on that memory, and WriteParamSet rewrites the file with this section replaced. Values set
 * by name therefore reach the file only after WriteParamSet.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 图层参数：参数管理器文件中以 [图层名] 开头的一节，每行 名称=值。
    /// </summary>
    public class ParameterLayer
    {
        private ParameterManager parameter_manager;
        private string name = "";
        private Dictionary<string, string> param_list = new Dictionary<string, string>();

        public ParameterLayer(ParameterManager parameter_manager, string name)
        {
            this.parameter_manager = parameter_manager;
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// 读出本图层的一节；文件或该节不存在时返回 false
        /// </summary>
        public virtual bool ReadParamSet()
        {
            if (!File.Exists(parameter_manager.FileName))
                return false;

            bool found = false;
            bool in_section = false;
            // Every section with this name is read, so duplicated sections merge and a later key
            // overwrites an earlier one; entries already in memory are kept.
            foreach (string line in File.ReadAllLines(parameter_manager.FileName))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Header lines are compared exactly, without trimming, so a header with a
                    // trailing space is not seen as a header at all.
                    in_section = (line == "[" + name + "]");
                    found |= in_section;
                }
                else if (in_section)
                {
                    int index = line.IndexOf('=');
                    // Lines without '=' or starting with it are skipped; for "Width=3=4" the key
                    // is "Width" and the value "3=4".
                    if (index > 0)
                    {
                        param_list[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// 把本图层的一节写回文件，其他图层的节不变
        /// </summary>
        public virtual bool WriteParamSet()
        {
            List<string> lines = new List<string>();
            if (File.Exists(parameter_manager.FileName))
            {
                bool in_section = false;
                foreach (string line in File.ReadAllLines(parameter_manager.FileName))
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        in_section = (line == "[" + name + "]");
                    }
                    // Lines before the first header and all other sections are copied unchanged;
                    // every section with this name is dropped.
                    if (!in_section)
                    {
                        lines.Add(line);
                    }
                }
            }
            // The section is always appended at the end, so writing A in a file holding [A] then
            // [B] leaves [B] first and [A] last.
            lines.Add("[" + name + "]");
            foreach (KeyValuePair<string, string> pair in param_list)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // The whole file is rewritten, and created if it was missing.
            File.WriteAllLines(parameter_manager.FileName, lines.ToArray());
            return true;
        }

        /// <summary>
        /// 没有该参数时返回空串
        /// </summary>
        public string ReadParamByName(string param_name)
        {
            string value;
            if (param_list.TryGetValue(param_name, out value))
                return value;
            return "";
        }

        public void WriteParamByName(string param_name, string value)
        {
            param_list[param_name] = value;
        }
    }
}
