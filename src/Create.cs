using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;
using Fenvevex.Game;

/// <summary>
/// 工厂: the player's save. Each kind of record is a table of the SQLite database that BaseGame's
/// DbPath names under persistentDataPath (the schema is the ddl text assets), mirrored in memory in
/// the collection the screens read. A write goes to the database and to the mirrored records.
/// It also makes the shared sign-in and mission items, parked under GroupItems while no screen
/// shows them.
/// </summary>
public class Create : Singleton<Create>
{
	/// <summary> Owned heroes keyed by hero ID, in the order of the last Hero_sorting. </summary>
	public Dictionary<int, SQLHero> SQLhero = new Dictionary<int, SQLHero>();
	/// <summary> Equipment keyed by equipment id. </summary>
	public Dictionary<int, SQLBackPack_equipmentArgs> SQLequipment = new Dictionary<int, SQLBackPack_equipmentArgs>();
	public List<SQLBackPack_clutterArgs> SQLclutter = new List<SQLBackPack_clutterArgs>();
	/// <summary> Pieces in id order, so piece id n is at n - 1. </summary>
	public List<SQLBackPack_HeroesPiecesArgs> SQLHeroesPieces = new List<SQLBackPack_HeroesPiecesArgs>();
	/// <summary> Pieces of one named hero, in hero id order, so hero n is at n - 1. </summary>
	public List<SQLBackPack_HeroesPiecesArgs> SQLSureHeroesPieces = new List<SQLBackPack_HeroesPiecesArgs>();
	/// <summary> Achievements in id order, so achievement n is at n - 1. </summary>
	public List<SQLAchievementArgs> SQLAchi = new List<SQLAchievementArgs>();
	public List<SQLHeroMapArgs> SQLheroMap = new List<SQLHeroMapArgs>();
	public Dictionary<int, SQLCollegeArgs> SQLCollege = new Dictionary<int, SQLCollegeArgs>();
	/// <summary> Opened maps keyed by map name. </summary>
	public Dictionary<string, SQLMapArgs> SQLMap = new Dictionary<string, SQLMapArgs>();
	public Dictionary<int, SQLAtivittyState> SQLAtivittyState = new Dictionary<int, SQLAtivittyState>();
	public Dictionary<int, SQLAtivittyState> SQLSevenActivityState = new Dictionary<int, SQLAtivittyState>();
	public Dictionary<int, SQLActivity> SQLActivity = new Dictionary<int, SQLActivity>();
	public Dictionary<int, SQLSevenActivity> SQLSevenActivity = new Dictionary<int, SQLSevenActivity>();
	public Dictionary<int, SQLTaskLine> SQLTaskLine = new Dictionary<int, SQLTaskLine>();
	/// <summary> One reward item a SignInInfo row. </summary>
	public Dictionary<int, GameObject> SignInMaps = new Dictionary<int, GameObject>();
	/// <summary> One mission item a MissionInfo row. </summary>
	public Dictionary<int, GameObject> MissionMap = new Dictionary<int, GameObject>();
	public GameObject GroupItems;
	/// <summary> The cell template that the scrolling lists copy. </summary>
	public GameObject staticObj;

	/// <summary> Columns that the records hold under another name. </summary>
	private static readonly Dictionary<string, string> fieldOfColumn = new Dictionary<string, string> { { "attract", "att" }, { "name", "mapName" } };

	private string path;

	protected override void Awake()
	{
		base.Awake();
		path = System.IO.Path.Combine(Application.persistentDataPath, BaseGame<BaseGame>.Instance.DbPath);
		foreach (TextAsset ddl in Resources.LoadAll<TextAsset>("ddl"))
		{
			Execute(ddl.text);
		}
		// Every kind the tables list gets its row on the first run, so the bag and counters can
		// be read by index.
		StaticData data = StaticData.Instance;
		IEnumerable<int> heroes = DataTools.dataAboutHeroInfo.Keys.Select(int.Parse);
		Seed("equipment", data.EquipmentInfo.Keys);
		Seed("clutter", data.ClutterInfo.Keys);
		Seed("HeroesPieces", data.HeroesPiecesInfo.Keys);
		Seed("SureHeroesPieces", heroes);
		Seed("heroMap", heroes);
		Seed("achievement", data.AchievementInfo.Keys);
		Seed("College", data.CollegeInfo.Keys);
		Seed("SevenActivityState", data.ActivityInfo.Values.SelectMany(d => d.Values).SelectMany(l => l).Select(a => a.id));
		Seed("AtivittyState", data.GeneralActivitiesInfo.Values.SelectMany(l => l).Select(a => a.id));
		Seed("SQLActivity", new[] { 1 });
		Seed("SevenActivity", new[] { 1 });
		Seed("taskLine", new[] { 1 });
		foreach (string table in new[] { "Hero", "equipment", "clutter", "HeroesPieces", "SureHeroesPieces", "heroMap", "achievement", "College", "map", "AtivittyState", "SevenActivityState", "SQLActivity", "SevenActivity", "taskLine" })
		{
			Load(table);
		}

		GroupItems = new GameObject("GroupItems");
		GroupItems.transform.SetParent(transform);
		GroupItems.SetActive(false);
		foreach (int id in data.SignInInfo.Keys)
		{
			SignInMaps.Add(id, Park(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject)) as GameObject));
		}
		foreach (int id in data.MissionInfo.Keys)
		{
			MissionMap.Add(id, Park(Resources.Load(PrefabsKey.UITaskItem, typeof(GameObject)) as GameObject));
		}
	}

	private GameObject Park(GameObject prefab)
	{
		GameObject item = Instantiate(prefab);
		item.transform.SetParent(GroupItems.transform, true);
		return item;
	}

	/// <summary>
	/// Orders the owned heroes. Order 0, the one the screens ask for, puts the highest level
	/// first, then the most stars.
	/// </summary>
	public void Hero_sorting(int order)
	{
		SQLhero = SQLhero.Values.OrderByDescending(h => h.lv).ThenByDescending(h => h.star).ThenBy(h => h.ID).ToDictionary(h => h.ID);
	}

	/// <summary> Orders SQLequipment from the highest equipment id down and returns it. </summary>
	public Dictionary<int, SQLBackPack_equipmentArgs> Sorting_Equipment()
	{
		SQLequipment = SQLequipment.OrderByDescending(p => p.Key).ToDictionary(p => p.Key, p => p.Value);
		return SQLequipment;
	}

	/// <summary> The equipment from the lowest id up, as a new dictionary. </summary>
	public Dictionary<int, SQLBackPack_equipmentArgs> Sorting_EquipmentMin_Max()
	{
		return SQLequipment.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value);
	}

	/// <summary>
	/// Sets the columns to the values in the rows where keyColumn compares by oper to keyValue, in
	/// the database and in the mirrored records.
	/// </summary>
	public void ModifySQL(string table, string[] columns, string[] values, string keyColumn, string oper, string keyValue)
	{
		string sets = string.Join(",", columns.Select((c, i) => c + "=@v" + i));
		List<SqliteParameter> parameters = values.Select((v, i) => new SqliteParameter("@v" + i, v)).ToList();
		parameters.Add(new SqliteParameter("@key", keyValue));
		Execute("UPDATE " + table + " SET " + sets + " WHERE " + keyColumn + oper + "@key", parameters.ToArray());
		if (oper != "=")
		{
			Load(table);
			return;
		}
		foreach (object record in Mirror(table))
		{
			if (Convert.ToString(FieldOf(record.GetType(), keyColumn).GetValue(record)) != keyValue) continue;
			for (int i = 0; i < columns.Length; i++)
			{
				FieldInfo field = FieldOf(record.GetType(), columns[i]);
				if (field != null) field.SetValue(record, Convert.ChangeType(values[i], field.FieldType));
			}
		}
	}

	/// <summary> ModifySQL for each key of names in turn, with the key's values and the matching key condition. </summary>
	public void ModifySQL2(string table, Dictionary<int, string[]> names, Dictionary<int, string[]> values, string[] keyColumns, string[] opers, string[] keyValues, Dictionary<int, int> counts)
	{
		int a = 0;
		foreach (int key in names.Keys)
		{
			ModifySQL(table, names[key], values[key], keyColumns[a], opers[a], keyValues[a]);
			a++;
		}
	}

	/// <summary> Adds one row and reloads the table's records. </summary>
	public void InsertIntoSQL(string table, string[] columns, string[] values)
	{
		Execute("INSERT INTO " + table + " (" + string.Join(",", columns) + ") VALUES (" + string.Join(",", columns.Select((c, i) => "@v" + i)) + ")",
			values.Select((v, i) => new SqliteParameter("@v" + i, v)).ToArray());
		Load(table);
	}

	/// <summary> Adds one row each entry of rows, all with the same columns. </summary>
	public void InsertIntoSQL2(string table, string[] columns, Dictionary<int, string[]> rows, AboutHeroArgs[] heroes)
	{
		foreach (string[] values in rows.Values)
		{
			InsertIntoSQL(table, columns, values);
		}
		// A hero once owned shows in colour in the codex.
		foreach (AboutHeroArgs hero in heroes)
		{
			ModifySQL("heroMap", new[] { "visible" }, new[] { "1" }, "id", "=", hero.m_id + string.Empty);
		}
	}

	/// <summary> Adds one row keyed by name (an opened map). </summary>
	public void InsertIntoSQL3(string table, string[] columns, string[] values)
	{
		InsertIntoSQL(table, columns, values);
	}

	/// <summary> Deletes the row with this ID and reloads the table's records. </summary>
	public void DeleteSQL(string table, string id)
	{
		Execute("DELETE FROM " + table + " WHERE ID=@id", new SqliteParameter("@id", id));
		Load(table);
	}

	/// <summary> The chosen columns of every matching row, read as numbers, row by row. </summary>
	public List<int> query2(string table, string[] columns, string[] keyColumns, string[] opers, string[] keyValues)
	{
		string where = string.Join(" AND ", keyColumns.Select((c, i) => c + opers[i] + "@k" + i));
		List<int> result = new List<int>();
		using (SqliteConnection connection = Open())
		using (SqliteCommand command = new SqliteCommand("SELECT " + string.Join(",", columns) + " FROM " + table + " WHERE " + where, connection))
		{
			for (int i = 0; i < keyValues.Length; i++) command.Parameters.Add(new SqliteParameter("@k" + i, keyValues[i]));
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					for (int i = 0; i < reader.FieldCount; i++) result.Add(Convert.ToInt32(reader.GetValue(i)));
				}
			}
		}
		return result;
	}

	private void Seed(string table, IEnumerable<int> ids)
	{
		foreach (int id in ids)
		{
			Execute("INSERT OR IGNORE INTO " + table + " (ID) VALUES (@id)", new SqliteParameter("@id", id));
		}
	}

	/// <summary> Reads a table into its mirrored collection. Heroes keep their current order, new ones come last. </summary>
	private void Load(string table)
	{
		switch (table)
		{
			case "Hero":
				List<SQLHero> heroes = Read<SQLHero>(table);
				foreach (SQLHero hero in heroes)
				{
					AboutHeroArgs about = DataTools.GetAboutHeroDes(hero.tableID);
					hero.camp = about.m_camp;
					hero.imagePic = about.imagePic;
					SQLHero old;
					if (SQLhero.TryGetValue(hero.ID, out old)) hero.currHp = old.currHp;
				}
				List<int> order = SQLhero.Values.Select(h => h.ID).ToList();
				SQLhero = heroes.OrderBy(h => order.Contains(h.ID) ? order.IndexOf(h.ID) : int.MaxValue).ThenBy(h => h.ID).ToDictionary(h => h.ID);
				break;
			case "equipment": SQLequipment = Read<SQLBackPack_equipmentArgs>(table).ToDictionary(e => e.ID); break;
			case "clutter": SQLclutter = Read<SQLBackPack_clutterArgs>(table); break;
			case "HeroesPieces": SQLHeroesPieces = Read<SQLBackPack_HeroesPiecesArgs>(table); break;
			case "SureHeroesPieces": SQLSureHeroesPieces = Read<SQLBackPack_HeroesPiecesArgs>(table); break;
			case "heroMap": SQLheroMap = Read<SQLHeroMapArgs>(table); break;
			case "achievement": SQLAchi = Read<SQLAchievementArgs>(table); break;
			case "College": SQLCollege = Read<SQLCollegeArgs>(table).ToDictionary(c => c.ID); break;
			case "map": SQLMap = Read<SQLMapArgs>(table).ToDictionary(m => m.mapName); break;
			case "AtivittyState": SQLAtivittyState = Read<SQLAtivittyState>(table).ToDictionary(s => s.ID); break;
			case "SevenActivityState": SQLSevenActivityState = Read<SQLAtivittyState>(table).ToDictionary(s => s.ID); break;
			case "SQLActivity": SQLActivity = Read<SQLActivity>(table).ToDictionary(s => s.ID); break;
			case "SevenActivity": SQLSevenActivity = Read<SQLSevenActivity>(table).ToDictionary(s => s.ID); break;
			case "taskLine": SQLTaskLine = Read<SQLTaskLine>(table).ToDictionary(s => s.ID); break;
		}
	}

	private IEnumerable Mirror(string table)
	{
		switch (table)
		{
			case "Hero": return SQLhero.Values;
			case "equipment": return SQLequipment.Values;
			case "clutter": return SQLclutter;
			case "HeroesPieces": return SQLHeroesPieces;
			case "SureHeroesPieces": return SQLSureHeroesPieces;
			case "heroMap": return SQLheroMap;
			case "achievement": return SQLAchi;
			case "College": return SQLCollege.Values;
			case "map": return SQLMap.Values;
			case "AtivittyState": return SQLAtivittyState.Values;
			case "SevenActivityState": return SQLSevenActivityState.Values;
			case "SQLActivity": return SQLActivity.Values;
			case "SevenActivity": return SQLSevenActivity.Values;
			case "taskLine": return SQLTaskLine.Values;
		}
		return new object[0];
	}

	/// <summary> Every row of the table in key order, each column set on the record's field of that name. </summary>
	private List<T> Read<T>(string table) where T : new()
	{
		List<T> rows = new List<T>();
		using (SqliteConnection connection = Open())
		using (SqliteCommand command = new SqliteCommand("SELECT * FROM " + table + " ORDER BY 1", connection))
		using (SqliteDataReader reader = command.ExecuteReader())
		{
			while (reader.Read())
			{
				T row = new T();
				for (int i = 0; i < reader.FieldCount; i++)
				{
					FieldInfo field = FieldOf(typeof(T), reader.GetName(i));
					object value = reader.GetValue(i);
					if (field != null && !(value is DBNull)) field.SetValue(row, Convert.ChangeType(value, field.FieldType));
				}
				rows.Add(row);
			}
		}
		return rows;
	}

	private static FieldInfo FieldOf(Type type, string column)
	{
		string name;
		if (!fieldOfColumn.TryGetValue(column, out name)) name = column;
		return type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
	}

	private SqliteConnection Open()
	{
		SqliteConnection connection = new SqliteConnection("URI=file:" + path);
		connection.Open();
		return connection;
	}

	private void Execute(string sql, params SqliteParameter[] parameters)
	{
		using (SqliteConnection connection = Open())
		using (SqliteCommand command = new SqliteCommand(sql, connection))
		{
			foreach (SqliteParameter parameter in parameters) command.Parameters.Add(parameter);
			command.ExecuteNonQuery();
		}
	}
}
