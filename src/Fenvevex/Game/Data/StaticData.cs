/*
 * Loads CSV text assets from Resources/Data into dictionaries of T, keyed by the integer in each
 * row's first field. ReadCsv splits the text into lines and fields, uses the first line as column
 * names and passes each data row to ConvertToEntity. ConvertToEntity fills same-named properties
 * by reflection. Results are cached per file name for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Fenvevex.Game.Data
{
    /// <summary>
    /// 静态数据(csv)
    /// </summary>
    public class StaticData<T>
    {
        private string path = "Assets/Game/Resources/Data/";

        /// <summary>
        /// Kept per instance and keyed by file name, so a second ReadCsv for the same file returns
        /// the same dictionary object.
        /// </summary>
        private Dictionary<string, Dictionary<int, T>> cache = new Dictionary<string, Dictionary<int, T>>();

        public string Path { get => path; set => path = value; }

        /// <summary>
        /// 读取csv
        /// </summary>
        public Dictionary<int, T> ReadCsv(string filename)
        {
            if (cache.ContainsKey(filename))
            {
                return cache[filename];
            }
            Dictionary<int, T> result = new Dictionary<int, T>();
            string text = string.Empty;
            TextAsset asset = Resources.Load("Data/" + filename, typeof(TextAsset)) as TextAsset;
            text = asset.ToString();
            // Lines are split on \n with \r removed, so LF and CRLF files both parse. Fields are
            // split on every comma, with no quoting.
            string[] lines = text.Split('\n');
            // Split always returns at least one element, so this holds even for empty text.
            if (lines.Length > 0)
            {
                string[] cloums = Regex.Split(lines[0].Replace("\r", string.Empty).Trim(), ",");
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] values = Regex.Split(lines[i].Replace("\r", string.Empty).Trim(), ",");
                    // Rows with fewer fields than headers are skipped. For example, a trailing
                    // blank line gives one empty field and is skipped when there are two or more
                    // columns.
                    if (values.Length >= cloums.Length)
                    {
                        int id = 0;
                        // An unparsable first field gives id 0. When ids repeat, the first row
                        // wins.
                        int.TryParse(values[0], out id);
                        if (!result.ContainsKey(id))
                        {
                            result.Add(id, ConvertToEntity(cloums, values));
                        }
                    }
                }
                cache.Add(filename, result);
            }
            return result;
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        public T ConvertToEntity(string[] cloums, string[] values)
        {
            T entity = Activator.CreateInstance<T>();
            PropertyInfo[] properties = entity.GetType().GetProperties();
            // Columns are matched to properties ignoring case, and the first match wins. Columns
            // with no property and properties with no column are left alone.
            for (int i = 0; i < cloums.Length; i++)
            {
                for (int j = 0; j < properties.Length; j++)
                {
                    if (cloums[i].ToUpper().Equals(properties[j].Name.ToUpper()))
                    {
                        // Int, double and float properties are parsed, using invariant culture for
                        // the two floating types, and fall back to zero on failure; for example,
                        // "12.5" for an int gives 0. Any other property type receives the raw
                        // string, so such properties must be string-typed.
                        object value = values[i];
                        if (properties[j].PropertyType.Equals(typeof(int)))
                        {
                            try
                            {
                                value = Convert.ToInt32(values[i]);
                            }
                            catch (Exception)
                            {
                                value = 0;
                            }
                        }
                        else if (properties[j].PropertyType.Equals(typeof(double)))
                        {
                            try
                            {
                                value = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                value = 0d;
                            }
                        }
                        else if (properties[j].PropertyType.Equals(typeof(float)))
                        {
                            try
                            {
                                value = Convert.ToSingle(values[i], CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                value = 0f;
                            }
                        }
                        properties[j].SetValue(entity, value);
                        break;
                    }
                }
            }
            return entity;
        }
    }
}
