/*
 * Maps SQLite tables to objects of type T. Add, Upd and Del build parameterized INSERT, UPDATE and
 * DELETE statements from column/value dictionaries and run them through ExecuteNonQuery.
 * ExecuteReader builds a SELECT and turns each row into a T with ConvertToEntity. Every call opens
 * its own connection to the file at BaseGame<BaseGame>.Instance.Path. Full-table reads are cached
 * per table name in CacheData, and a write that changes rows drops that table's entry so the next
 * read goes to the database.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Fenvevex.Game.Data
{
    /// <summary>
    /// 数据库访问
    /// </summary>
    public class SQLData<T>
    {
        /// <summary>
        /// This field is static per closed SQLData&lt;T&gt;. Cache entries are shared by every
        /// SQLData instance with the same T but not across entity types, so a write through
        /// SQLData&lt;A&gt; does not drop a list cached by SQLData&lt;B&gt; for the same table.
        /// </summary>
        private static Dictionary<string, List<T>> CacheData = new Dictionary<string, List<T>>();

        /// <summary>
        /// 新增
        /// </summary>
        public int Add(string table, Dictionary<string, object> keyValues)
        {
            // Builds matching column and placeholder lists in dictionary enumeration order. For
            // example, {name:"a", lv:3} gives INSERT INTO t(name,lv) VALUES(@name,@lv) with two
            // bound parameters.
            int index = 0;
            string columns = string.Empty;
            string values = string.Empty;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            foreach (string key in keyValues.Keys)
            {
                if (index == 0)
                {
                    columns += key;
                    values += "@" + key;
                }
                else
                {
                    columns += "," + key;
                    values += ",@" + key;
                }
                parameters.Add(new SqliteParameter("@" + key, keyValues[key]));
                index++;
            }
            string sql = "INSERT INTO " + table + "(" + columns + ") VALUES(" + values + ")";
            int count = ExecuteNonQuery(sql, parameters.ToArray());
            // Add has no flag to keep the cache: any inserted row drops the table's cached list.
            if (CacheData.ContainsKey(table) && count > 0)
            {
                CacheData.Remove(table);
            }
            return count;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public int Upd(string table, Dictionary<string, object> keyValues, Dictionary<string, object> where, bool cache = true)
        {
            int index = 0;
            string sets = string.Empty;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            foreach (string key in keyValues.Keys)
            {
                if (index == 0)
                {
                    sets += key + "=@" + key;
                }
                else
                {
                    sets += "," + key + "=@" + key;
                }
                parameters.Add(new SqliteParameter("@" + key, keyValues[key]));
                index++;
            }
            // Where keys get a w_ prefix so a column can appear in both SET and WHERE without a
            // parameter name clash, for example SET lv=@lv WHERE 1=1 and id=@w_id.
            string condition = string.Empty;
            foreach (string key in where.Keys)
            {
                condition += " and " + key + "=@w_" + key;
                parameters.Add(new SqliteParameter("@w_" + key, where[key]));
            }
            // WHERE 1=1 lets every condition start with " and ". An empty where dictionary leaves
            // only 1=1, so every row is updated.
            string sql = "UPDATE " + table + " SET " + sets + " WHERE 1=1 " + condition;
            int count = ExecuteNonQuery(sql, parameters.ToArray());
            // Passing cache=false keeps the cached list even though rows changed.
            if (count > 0 && CacheData.ContainsKey(table) && cache)
            {
                CacheData.Remove(table);
            }
            return count;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public int Upd(string table, Dictionary<string, object> keyValues, string where, bool cache = true)
        {
            int index = 0;
            string sets = string.Empty;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            foreach (string key in keyValues.Keys)
            {
                if (index == 0)
                {
                    sets += key + "=@" + key;
                }
                else
                {
                    sets += "," + key + "=@" + key;
                }
                parameters.Add(new SqliteParameter("@" + key, keyValues[key]));
                index++;
            }
            // The where string is appended as given after WHERE 1=1, so it must start with a
            // connector such as " and ". This overload binds no where parameters, so any values
            // must be written into the text itself.
            string sql = "UPDATE " + table + " SET " + sets + " WHERE 1=1 " + where;
            int count = ExecuteNonQuery(sql, parameters.ToArray());
            if (count > 0 && CacheData.ContainsKey(table) && cache)
            {
                CacheData.Remove(table);
            }
            return count;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Del(string table, Dictionary<string, object> where, bool cache = true)
        {
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            string condition = string.Empty;
            foreach (string key in where.Keys)
            {
                condition += " and " + key + "=@w_" + key;
                parameters.Add(new SqliteParameter("@w_" + key, where[key]));
            }
            // Uses the same w_ parameter scheme as Upd. With no where entries, every row of the
            // table is deleted.
            string sql = "DELETE FROM " + table + " where 1=1 " + condition;
            int count = ExecuteNonQuery(sql, parameters.ToArray());
            if (count > 0 && CacheData.ContainsKey(table) && cache)
            {
                CacheData.Remove(table);
            }
            return count;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Del(string table, string where, bool cache = true)
        {
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            // No parameters are bound, so the where text carries its own values and must begin
            // with a connector such as " and ".
            string sql = "DELETE FROM " + table + " where 1=1 " + where;
            int count = ExecuteNonQuery(sql, parameters.ToArray());
            if (count > 0 && CacheData.ContainsKey(table) && cache)
            {
                CacheData.Remove(table);
            }
            return count;
        }

        /// <summary>
        /// Opens a new connection per call, binds the given parameters and returns the affected row
        /// count that SQLite reports.
        /// </summary>
        private int ExecuteNonQuery(string sql, params SqliteParameter[] args)
        {
            SqliteConnection connection = new SqliteConnection("URI=file:" + BaseGame<BaseGame>.Instance.Path);
            connection.Open();
            int count = 0;
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                foreach (SqliteParameter parameter in args)
                {
                    command.Parameters.Add(parameter);
                }
                count = command.ExecuteNonQuery();
            }
            connection.Close();
            connection = null;
            return count;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public List<T> ExecuteReader(string table, List<string> cloum = null, Dictionary<string, object> where = null, bool cache = true)
        {
            // The cache holds only all-column, unfiltered results, so only such a query reads it.
            bool unfiltered = (cloum == null || cloum.Count <= 0) && (where == null || where.Count <= 0);
            if (unfiltered && CacheData.ContainsKey(table))
            {
                return CacheData[table];
            }
            List<T> list;
            // A cache miss, a filtered query or cache=false all reach this point and query a new
            // connection.
            SqliteConnection connection = new SqliteConnection("URI=file:" + BaseGame<BaseGame>.Instance.Path);
            connection.Open();
            string sql = "select ";
            // With no column list the query selects *. Otherwise the names are joined with commas,
            // so [id, lv] gives "select id,lv from t WHERE 1=1".
            if (cloum == null || cloum.Count <= 0)
            {
                sql += " * from " + table + " WHERE 1=1 ";
            }
            else
            {
                for (int i = 0; i < cloum.Count; i++)
                {
                    if (i == 0)
                    {
                        sql += cloum[i];
                    }
                    else
                    {
                        sql += "," + cloum[i];
                    }
                }
                sql += " from " + table + " WHERE 1=1 ";
            }
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            string condition = string.Empty;
            // Each where pair becomes an equality ANDed onto 1=1, bound through a @w_ parameter.
            if (where != null && where.Count > 0)
            {
                foreach (string key in where.Keys)
                {
                    condition += " and " + key + "=@w_" + key;
                    parameters.Add(new SqliteParameter("@w_" + key, where[key]));
                }
            }
            sql += condition;
            list = new List<T>();
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                foreach (SqliteParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(ConvertToEntity(reader));
                    }
                }
            }
            connection.Close();
            connection = null;
            // Only an all-column, unfiltered result is stored under the table name.
            if (cache && unfiltered)
            {
                // A stale entry is replaced. The stored list is the same object returned here and
                // on later cache hits, so any change a caller makes to it is seen by every later
                // reader.
                if (CacheData.ContainsKey(table))
                {
                    CacheData.Remove(table);
                }
                CacheData.Add(table, list);
            }
            return list;
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        public T ConvertToEntity(SqliteDataReader reader)
        {
            // Each public property is matched to the first result column whose name equals it,
            // ignoring case. Properties with no matching column keep their default values.
            T entity = Activator.CreateInstance<T>();
            PropertyInfo[] properties = entity.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo property = properties[i];
                for (int j = 0; j < reader.FieldCount; j++)
                {
                    if (property.Name.ToUpper().Equals(reader.GetName(j).ToUpper()))
                    {
                        // The reader value is assigned without conversion, so the property type
                        // must accept the type SQLite returns for that column or SetValue throws.
                        property.SetValue(entity, reader.GetValue(j));
                        break;
                    }
                }
            }
            return entity;
        }

        public void UpdCache(string cacheKey, bool isDel = true, Dictionary<string, object> keyValues = null, Dictionary<string, object> where = null)
        {
        }
    }
}
