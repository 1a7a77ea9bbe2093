// Stands in for the planning core (host program with a database): its store, one SQLite file under
// PX.DataDir made from Schema.sql on first use. The SQL the API hands in runs as written; each {n}
// is bound as a parameter (a list as a comma separated run of parameters).
using System.Collections;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Dradetor;

/// <summary>Row id of the core; converts both ways to the API's Id</summary>
public readonly record struct Id (int Value)
{
	public static implicit operator API.Id (Id id) => (API.Id)id.Value;
	public static implicit operator Id (API.Id id) => new ((int)id);
	public static explicit operator int (Id id) => id.Value;
	public static bool operator == (Id a, API.Id b) => a.Value == (int)b;
	public static bool operator != (Id a, API.Id b) => a.Value != (int)b;
	public override string ToString () => Value.ToString ();
}

/// <summary>A record kept in the table named after its class (Part → Parts)</summary>
public class Row
{
	public Id ID { get; set; }
	/// <summary>Fills the child records, for a full load</summary>
	internal virtual void LoadChildren () { }
	/// <summary>Saves the child records after the row</summary>
	internal virtual void SaveChildren () { }
}

/// <summary>Records the core keeps in memory as one list, saved as a whole</summary>
public class Vault<T> : Row where T : Vault<T>
{
	static List<T>? sAll;
	public static List<T> All => sAll ??= Load ();
	/// <summary>Saves every record of the list and drops the rows that left it</summary>
	public static void SaveAll () => DB.SaveAll (All);
	public static bool Add (T item)
	{
		All.Add (item);
		DB.Save (item);
		return true;
	}
	public static bool Remove (T item)
	{
		DB.Delete (item);
		return All.Remove (item);
	}
	static List<T> Load ()
	{
		var all = DB.Fetch<T> ("1=1").ToList ();
		all.ForEach (x => x.LoadChildren ());
		return all;
	}
}

/// <summary>A where clause with its values</summary>
public class QueryBuilder<T> (string where, params object[] args) where T : Row
{
	public readonly string Where = where;
	public readonly object[] Args = args;
}

/// <summary>Records loaded in batches, with their children</summary>
public class DBColl<T> : IEnumerable<T> where T : Row
{
	readonly Dictionary<Id, T> mItems = [];
	public void Load (IEnumerable<Id> ids)
	{
		var need = ids.Distinct ().Where (x => !mItems.ContainsKey (x)).ToList ();
		if (need.Count == 0) return;
		foreach (var x in DB.Fetch<T> ("ID IN ({0})", need))
		{
			x.LoadChildren ();
			mItems [x.ID] = x;
		}
	}
	public T this [Id id]
	{
		get
		{
			Load ([id]);
			return mItems.GetValueOrDefault (id);
		}
	}
	public IEnumerable<T> this [IEnumerable<Id> ids]
	{
		get
		{
			var list = ids.ToList ();
			Load (list);
			return list.Select (x => mItems.GetValueOrDefault (x)).NonNull ();
		}
	}
	public IEnumerator<T> GetEnumerator () => mItems.Values.GetEnumerator ();
	IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
}

/// <summary>A working set of jobs, layouts and parts</summary>
public class DBSet
{
	public DBSet (bool load = false, bool isClient = false) { }

	public readonly DBColl<Job> Jobs = new ();
	public readonly DBColl<Layout> Lyts = new ();
	public readonly DBColl<Part> Parts = new ();
}

/// <summary>The core's database</summary>
public static class DB
{
	static SqliteConnection? sConn;
	static readonly object sLock = new ();
	static readonly Dictionary<string, string []> sColumns = [];
	/// <summary>The records handed out, one per row</summary>
	static readonly Dictionary<(string, int), WeakReference<Row>> sRows = [];

	/// <summary>The logged in user</summary>
	public static User? User { get; private set; }
	public static string UserName => User?.Login ?? "";

	public static bool Login (string username, string password)
	{
		var user = Dradetor.User.Get (username);
		User = user is not null && user.Active && user.CheckPassword (password) ? user : null;
		return User is not null;
	}
	public static void Logout () => User = null;

	static SqliteConnection Conn
	{
		get
		{
			if (sConn is not null) return sConn;
			Directory.CreateDirectory (PX.DataDir);
			var file = Path.Combine (PX.DataDir, "Praxis.db");
			var create = !File.Exists (file);
			var conn = new SqliteConnection ("Data Source=" + file);
			conn.Open ();
			if (create)
			{
				using var strm = typeof (DB).Assembly.GetManifestResourceStream ("Dradetor.Schema.sql")!;
				using var cmd = conn.CreateCommand ();
				cmd.CommandText = new StreamReader (strm).ReadToEnd ();
				cmd.ExecuteNonQuery ();
			}
			return sConn = conn;
		}
	}

	/// <summary>Runs the statement with each {n} bound to args[n]</summary>
	static R Run<R> (string sql, object?[] args, Func<SqliteCommand, R> fn)
	{
		lock (sLock)
		{
			using var cmd = Conn.CreateCommand ();
			cmd.CommandText = Regex.Replace (sql, @"\{(\d+)\}", m =>
			{
				int n = int.Parse (m.Groups [1].Value);
				if (args [n] is IEnumerable list and not string and not byte [])
				{
					var names = list.Cast<object> ().Select ((x, i) =>
					{
						if (!cmd.Parameters.Contains ($"$p{n}_{i}"))
							cmd.Parameters.AddWithValue ($"$p{n}_{i}", ToDb (x));
						return $"$p{n}_{i}";
					}).ToList ();
					return names.Count == 0 ? "NULL" : string.Join (",", names);
				}
				if (!cmd.Parameters.Contains ($"$p{n}"))
					cmd.Parameters.AddWithValue ($"$p{n}", ToDb (args [n]));
				return $"$p{n}";
			});
			return fn (cmd);
		}
	}

	public static int Exec (string sql, params object?[] args) => Run (sql, args, c => c.ExecuteNonQuery ());

	/// <summary>First column of the first row, or default</summary>
	public static T Query<T> (string sql, params object?[] args) =>
		Run (sql, args, c => c.ExecuteScalar () is { } v and not DBNull ? (T)FromDb (v, typeof (T))! : default!);

	/// <summary>First column of every row</summary>
	public static IReadOnlyList<T> QueryCol<T> (string sql, params object?[] args) => Run (sql, args, c =>
	{
		var list = new List<T> ();
		using var rdr = c.ExecuteReader ();
		while (rdr.Read ())
			list.Add ((T)FromDb (rdr.GetValue (0), typeof (T))!);
		return list;
	});

	public static IReadOnlyList<T> Fetch<T> (string where, params object?[] args) where T : Row =>
		Run ($"SELECT * FROM {Table (typeof (T))} WHERE {where}", args, c =>
		{
			var list = new List<T> ();
			using var rdr = c.ExecuteReader ();
			while (rdr.Read ())
				list.Add ((T)Read (typeof (T), rdr));
			return list;
		});

	public static IReadOnlyList<W> Fetch<Q, W> (Func<Q, W> wrap, QueryBuilder<Q> qry,
												 Action<IList<W>>? after = null) where Q : Row
	{
		var list = Fetch<Q> (qry.Where, qry.Args).Select (wrap).ToList ();
		if (list.Count > 0)
			after?.Invoke (list);
		return list;
	}

	public static T? FetchOne<T> (Id id) where T : Row => Fetch<T> ("ID={0}", id).FirstOrDefault ();
	public static T? FetchOne<T> (string name) where T : Row => Fetch<T> ("Name={0}", name).FirstOrDefault ();
	public static T? FetchOne<T> (string where, params object[] args) where T : Row => Fetch<T> (where, args).FirstOrDefault ();

	/// <summary>Fetches the record with its children</summary>
	public static T? Load<T> (Id id) where T : Row
	{
		var row = FetchOne<T> (id);
		row?.LoadChildren ();
		return row;
	}

	public static void Save (Row row)
	{
		var table = Table (row.GetType ());
		var props = Columns (table).Select (c => (c, p: Prop (row.GetType (), c))).Where (x => x.c == "Kind" || x.p is not null).ToList ();
		var nil = row.ID.Value == 0;
		if (nil)
			props.RemoveAll (x => x.c == "ID");
		var vals = props.Select (x => ToDb (x.c == "Kind" ? row.GetType ().Name : x.p!.GetValue (row))).ToArray ();
		var sql = $"INSERT OR REPLACE INTO {table} ({string.Join (",", props.Select (x => x.c))}) VALUES ({string.Join (",", props.Select ((x, i) => $"{{{i}}}"))})";
		Run (sql, vals, c =>
		{
			c.ExecuteNonQuery ();
			if (nil)
			{
				c.CommandText = "SELECT last_insert_rowid()";
				c.Parameters.Clear ();
				row.ID = new ((int)(long)c.ExecuteScalar ()!);
			}
			return 0;
		});
		row.SaveChildren ();
	}

	public static void Delete (Row row) => Exec ($"DELETE FROM {Table (row.GetType ())} WHERE ID={{0}}", row.ID);

	/// <summary>Saves the list and removes the rows of its table that are not in it</summary>
	internal static void SaveAll<T> (IList<T> rows) where T : Row
	{
		rows.ForEach (Save);
		Exec ($"DELETE FROM {Table (typeof (T))} WHERE ID NOT IN ({{0}})", rows.Select (x => x.ID).ToList ());
	}

	/// <summary>A new part record for a CAD file; saved by AddParts</summary>
	public static Part MakePart (string name, string cadfile) =>
		new () { Name = name, CADFile = cadfile, StateID = S.PartOK };

	/// <summary>Saves the parts; a name already stored is replaced or skipped as the hook answers</summary>
	public static IEnumerable<Part> AddParts (IEnumerable<Part> parts)
	{
		var ret = new List<Part> ();
		foreach (var part in parts)
		{
			var old = FetchOne<Part> (part.Name);
			if (old is not null)
			{
				part.ID = old.ID;
				if (Hook.AskPartReplaceOrSkipFunc?.Invoke (part.Name) is API.EReplace.Skip)
					continue;
			}
			Save (part);
			ret.Add (part);
		}
		return ret;
	}

	public static byte [] GetThumbnail (Part part) => Hub.RenderToImage (part, new (192, 192)).ToPNG ();

	public static (string, string) GetPartNameAndExtn (string filepath) =>
		(Path.GetFileNameWithoutExtension (filepath), Path.GetExtension (filepath));

	static string Table (Type t)
	{
		while (t.BaseType is { } b && b != typeof (Row) && b != typeof (Document) && !b.IsGenericType)
			t = b;
		return t.Name + "s";
	}

	static string [] Columns (string table)
	{
		lock (sLock)
		{
			if (!sColumns.TryGetValue (table, out var cols))
				sColumns [table] = cols = QueryCol<string> ($"SELECT name FROM pragma_table_info('{table}')").ToArray ();
			return cols;
		}
	}

	/// <summary>The most derived read-write property of that name</summary>
	static PropertyInfo? Prop (Type? t, string name)
	{
		for (; t is not null; t = t.BaseType)
			if (t.GetProperty (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly) is { CanRead: true, CanWrite: true } p)
				return p;
		return null;
	}

	/// <summary>Makes the record, or fills the one already handed out for the row; a Kind column names the class</summary>
	static object Read (Type t, DbDataReader rdr)
	{
		var cols = Enumerable.Range (0, rdr.FieldCount).Select (rdr.GetName).ToList ();
		var k = cols.IndexOf ("Kind");
		if (k >= 0 && !rdr.IsDBNull (k))
			t = typeof (Row).Assembly.GetType ("Dradetor." + rdr.GetString (k)) ?? t;
		var key = (Table (t), rdr.GetInt32 (cols.IndexOf ("ID")));
		if (!sRows.TryGetValue (key, out var had) || !had.TryGetTarget (out var obj) || obj.GetType () != t)
			sRows [key] = new (obj = (Row)Activator.CreateInstance (t, true)!);
		for (int i = 0; i < cols.Count; i++)
			if (Prop (t, cols [i]) is { } p)
				p.SetValue (obj, FromDb (rdr.GetValue (i), p.PropertyType));
		return obj;
	}

	static object? ToDb (object? v) => v switch
	{
		null or DBNull => DBNull.Value,
		Id id => id.Value,
		Enum e => Convert.ToInt64 (e),
		bool b => b ? 1 : 0,
		string or byte [] or int or long or short or byte or float or double => v,
		_ => JsonSerializer.Serialize (v, v.GetType ())
	};

	static object? FromDb (object v, Type t)
	{
		t = Nullable.GetUnderlyingType (t) ?? t;
		if (v is DBNull)
			return t.IsValueType ? Activator.CreateInstance (t) : null;
		if (t == typeof (Id)) return new Id (Convert.ToInt32 (v));
		if (t.IsEnum) return Enum.ToObject (t, Convert.ToInt64 (v));
		if (t == typeof (bool)) return Convert.ToInt64 (v) != 0;
		if (t == typeof (string)) return Convert.ToString (v, CultureInfo.InvariantCulture);
		if (t == typeof (byte [])) return v;
		if (t.IsPrimitive) return Convert.ChangeType (v, t, CultureInfo.InvariantCulture);
		return JsonSerializer.Deserialize ((string)v, t);
	}
}
