// Stands in for the planning core (host program with a database): its workflow (transitions and
// call-backs), planning, job status, view models and nesting, in their plainest working form.
using System.Globalization;
using Dradetor.API;

namespace Dradetor
{
	/// <summary>Transition ids; those that are commands share ECommand's numbers</summary>
	public enum T
	{
		MarkPartCompleted = 8, RunPart = 9, RecallPart = 10,
		Released = 20, Retracted, Paused, Deleted, Finished, Removed, OverProd, Processing, QM, Damaged, Maintenance, Stamp, Inspect,
		RunLayout = 55, MarkLayoutCompleted = 56, ReleaseLayout = 57, RecallLayout = 58,
		Approve = 60, MarkComplete, Complete, CutLayout, BeginNest, BeginUnnest,
		OnReadyToNest = 100, OnReadyUncut, OnReadyCutTag,
	}

	/// <summary>A transition of a document from one state to another</summary>
	public record Transition (T ID, Type Doc, S From, S To)
	{
		public static implicit operator T (Transition t) => t.ID;
	}

	/// <summary>The transitions of parts, layouts and jobs, and the call-backs hooked on ids</summary>
	public class Workflow
	{
		const S Any = S.Unknown;
		/// <summary>To the state the document has: a layout keeps its own through nesting</summary>
		const S Kept = (S)(-1);
		static readonly Transition [] sAll =
		[
			new (T.Released, typeof (Part), S.PartOK, S.READY), new (T.Retracted, typeof (Part), S.READY, S.PartOK),
			new (T.Processing, typeof (Part), S.READY, S.RUNNING), new (T.Paused, typeof (Part), S.RUNNING, S.READY),
			new (T.Finished, typeof (Part), S.RUNNING, S.COMPLETED), new (T.Deleted, typeof (Part), S.PartOK, S.Unknown),
			new (T.ReleaseLayout, typeof (Layout), S.WAITING, S.READY), new (T.Approve, typeof (Layout), S.WAITING, S.READY),
			new (T.RunLayout, typeof (Layout), S.READY, S.RUNNING), new (T.RecallLayout, typeof (Layout), S.READY, S.WAITING),
			new (T.RecallLayout, typeof (Layout), S.RUNNING, S.WAITING), new (T.MarkLayoutCompleted, typeof (Layout), S.RUNNING, S.COMPLETED),
			new (T.MarkComplete, typeof (Layout), S.RUNNING, S.COMPLETED), new (T.CutLayout, typeof (Layout), S.RUNNING, S.READY),
			new (T.BeginNest, typeof (Part), Any, S.Nesting), new (T.BeginNest, typeof (Layout), Any, Kept),
			new (T.BeginUnnest, typeof (Part), S.Nesting, S.PartOK),
			new (T.Complete, typeof (Job), Any, S.COMPLETED),
		];
		readonly Dictionary<T, List<Func<TArgs, bool>>> mCallbacks = [];
		/// <summary>The state each part had when its nest began, given back when it is unnested</summary>
		readonly Dictionary<Id, S> mBeforeNest = [];

		public void AddCallback (T id, Func<TArgs, bool> fn)
		{
			if (!mCallbacks.TryGetValue (id, out var list))
				mCallbacks [id] = list = [];
			list.Add (fn);
		}
		public IEnumerable<Transition> GetTransitions (Document doc) =>
			sAll.Where (x => x.Doc.IsInstanceOfType (doc) && (x.From == Any || x.From == doc.StateID));

		internal bool CanApply (TArgs args) => mCallbacks.TryGetValue (args.TId, out var fns)
			? fns.Any (f => f (args))
			: Find (args) is not null;

		/// <summary>Runs the call-backs of the id, else moves the document and saves it</summary>
		internal bool Apply (TArgs args)
		{
			if (mCallbacks.TryGetValue (args.TId, out var fns))
				return fns.Any (f => f (args));
			if (Find (args) is not { } t)
				return false;
			if (t.To == Kept)
				return true;
			if (t.To == S.Nesting)
				mBeforeNest.TryAdd (args.Doc.ID, args.Doc.StateID);
			args.Doc.StateID = t.ID == T.BeginUnnest && mBeforeNest.Remove (args.Doc.ID, out var had) ? had : t.To;
			DB.Save (args.Doc);
			// A layout's cut run and its pieces follow it
			if (args.Doc is Layout)
				DB.Fetch<Work> ("Process=1 AND (SELECT ID FROM Works WHERE Process=1 AND BatchID=0 AND ItemType={0} AND ItemID={1}) IN (ID, BatchID)",
								EItem.Lyt, args.Doc.ID).ForEach (w => w.SetState (t.To, E.None));
			return true;
		}
		Transition? Find (TArgs a) => sAll.FirstOrDefault (x => x.ID == a.TId && x.Doc.IsInstanceOfType (a.Doc) &&
																(a.Force || x.From == Any || x.From == a.Doc.StateID));
	}

	/// <summary>A transition asked of a document, with what goes with it</summary>
	public class TArgs (T id, Document doc, object? vm = null)
	{
		readonly List<object> mWith = vm is null ? [] : [vm];
		public T TId => id;
		public Document Doc => doc;
		public string FName { get; private set; } = id.ToString ();
		public bool Silent { get; set; }
		public bool Force { get; set; }
		/// <summary>False while the workflow only asks whether the call-back could run</summary>
		public bool ApplyNow { get; private set; }

		public TArgs Set (T t, string name)
		{
			if (t == id) FName = name;
			return this;
		}
		/// <summary>Nothing here differs by product, so it is not kept</summary>
		public TArgs Set (Core.EProduct product) => this;
		public TArgs Set (object with)
		{
			mWith.Add (with);
			return this;
		}
		public X? Get<X> () where X : class => mWith.OfType<X> ().FirstOrDefault ();
		public bool CanApply ()
		{
			ApplyNow = false;
			return PX.Workflow.CanApply (this);
		}
		public bool Apply ()
		{
			ApplyNow = true;
			return PX.Workflow.Apply (this);
		}
	}

	public static class FSMExtensions
	{
		public static bool Apply (this T id, Document doc, object? vm, bool force = false) =>
			new TArgs (id, doc, vm) { Silent = true, Force = force }.Apply ();
	}

	/// <summary>Job items a machine can take: the part has a tooling in OK state for it</summary>
	public class Plannable
	{
		public Id JobItem { get; init; }
		public Id JobID { get; init; }
		public Id PartID { get; init; }
		public int MachineID { get; init; }
		public string RM { get; init; } = "";
		public int Total { get; init; }
		public int Todo { get; init; }
	}

	public static class Planning
	{
		/// <summary>Items of open jobs</summary>
		public static IEnumerable<Plannable> GetPlannables (IEnumerable<Machine> macs) =>
			GetPlannables (DB.QueryCol<Id> ("SELECT ID FROM JobItems WHERE JobID IN (SELECT ID FROM Jobs WHERE JobNumber > 0 AND StateID<>{0})", S.COMPLETED), macs);

		/// <summary>Each item on each machine that has an OK tooling for its part, for the pieces not yet planned on that process</summary>
		public static IEnumerable<Plannable> GetPlannables (IEnumerable<Id> jobItems, IEnumerable<Machine>? macs = null)
		{
			var set = new DBSet ();
			var items = DB.Fetch<JobItem> ("ID IN ({0})", jobItems.ToList ());
			var ret = new List<Plannable> ();
			foreach (var ji in items)
				foreach (var mac in macs ?? Machine.Available)
				{
					var part = set.Parts [ji.PartID];
					if (part?.Toolings.Any (x => x.MachineID == mac.ID && x.StateID.IsOK ()) is not true)
						continue;
					var todo = ji.Qty - DB.Query<int> ("SELECT IFNULL(SUM(Total),0) FROM Works WHERE JobItem={0} AND Process={1}", ji.ID, mac.Process);
					if (todo > 0)
						ret.Add (new () { JobItem = ji.ID, JobID = ji.JobID, PartID = ji.PartID, MachineID = mac.ID, RM = part.RM, Total = ji.Qty, Todo = todo });
				}
			return ret;
		}

		/// <summary>Cut works wait for a nest (BatchID 0) on the machine; returns their count</summary>
		public static int PlanCut (IEnumerable<Plannable> items, int macID) => Plan (items, macID, EProcess.Cutting, ERunState.Waiting);
		public static int PlanBend (IEnumerable<Plannable> items, int macID) => Plan (items, macID, EProcess.Bending, ERunState.Ready);

		static int Plan (IEnumerable<Plannable> items, int macID, EProcess proc, ERunState state)
		{
			int n = 0;
			foreach (var p in items)
			{
				DB.Save (new Work { Process = proc, ItemType = EItem.Part, ItemID = p.PartID, JobItem = p.JobItem, MachineID = macID,
					StateID = state, Total = p.Todo, Todo = p.Todo, TSStart = BConverters.Now, TSLast = BConverters.Now });
				n++;
			}
			return n;
		}
	}

	/// <summary>Where the pieces of a job item are</summary>
	public class ItemStatus
	{
		public Id ID { get; init; }
		public int Ordered, InCutQ, InBendQ, Completed, Error;
	}

	/// <summary>
	/// Pieces of a job by where they are; each item counts once, completed first. The nesting here
	/// reports no nest or sheet errors.
	/// </summary>
	public class JobStatus
	{
		static readonly Dictionary<Id, JobStatus> sCache = [];
		public readonly Dictionary<Id, ItemStatus> Items;
		public readonly int Ordered, InCutQ, InBendQ, Completed, Error, NestError, SheetError;

		public JobStatus (List<ItemStatus> items)
		{
			Items = items.ToDictionary (x => x.ID);
			(Ordered, InCutQ, InBendQ, Completed, Error) = (items.Sum (x => x.Ordered), items.Sum (x => x.InCutQ),
				items.Sum (x => x.InBendQ), items.Sum (x => x.Completed), items.Sum (x => x.Error));
		}

		public static void Load (IEnumerable<API.Id> ids, bool reload) => Load (ids.Select (x => (Id)x), reload);
		public static void Load (IEnumerable<Id> ids, bool reload) => ids.ForEach (x => Get (x, reload));
		public static void Reset (Id id) => sCache.Remove (id);
		public static JobStatus Get (Id id, bool reload, bool withItems = true)
		{
			if (!reload && sCache.TryGetValue (id, out var js))
				return js;
			var items = new List<ItemStatus> ();
			foreach (var ji in DB.Fetch<JobItem> ("JobID={0}", id))
			{
				var part = DB.FetchOne<Part> (ji.PartID);
				int Works (string where) => DB.Query<int> ($"SELECT COUNT(*) FROM Works WHERE JobItem={{0}} AND {where}", ji.ID, ERunState.Completed);
				var st = new ItemStatus { ID = ji.ID, Ordered = ji.Qty };
				if (Works ("StateID={1}") > 0) st.Completed = ji.Qty;
				else if (Works ("Process=1 AND BatchID>0") > 0) st.InCutQ = ji.Qty;
				else if (Works ("Process=2") > 0 && Works ("Process=1 AND BatchID=0") == 0) st.InBendQ = ji.Qty;
				if (part?.StateID.IsError () ?? false) st.Error = ji.Qty;
				items.Add (st);
			}
			return sCache [id] = new JobStatus (items);
		}
	}

	public class JobVM (Job job)
	{
		public Job Item { get; private set; } = job;
		public List<LytVM> Lyts { get; private set; } = Make (job);
		public void Refresh ()
		{
			Item = DB.Load<Job> (Item.ID) ?? Item;
			Lyts = Make (Item);
		}
		static List<LytVM> Make (Job job) => job.GetLyts ().Select (x => DB.Load<Layout> (x.Item1)).NonNull ().Select (x => new LytVM (x)).ToList ();
	}

	/// <summary>A layout as the report and the lists show it</summary>
	public class LytVM (Layout lyt)
	{
		public Layout Item { get; private set; } = lyt;
		public Id ID => Item.ID;
		public Machine? Machine { get; set; } = Machine.Get (lyt.MachineID);
		public string NCFile { get; set; } = "";
		public bool NoReload { get; set; }
		/// <summary>State of the layout's cut run</summary>
		public S WorkState => (S)DB.Query<int> ("SELECT StateID FROM Works WHERE Process=1 AND BatchID=0 AND ItemType={0} AND ItemID={1}", EItem.Lyt, ID);
		public void Refresh ()
		{
			if (!NoReload)
				Item = DB.Load<Layout> (Item.ID) ?? Item;
		}
		internal IEnumerable<KeyValuePair<string, object?>> Fields () => new Dictionary<string, object?>
		{
			["Name"] = Item.Name, ["Machine"] = Machine?.Name, ["Material"] = Item.Material, ["RM"] = Item.RM,
			["Thickness"] = Item.Thickness, ["Width"] = Item.Width, ["Height"] = Item.Height, ["Copies"] = Item.Copies,
			["Parts"] = Item.TotalParts, ["LTTPage"] = Item.LTTPage, ["NCFile"] = NCFile,
		};
	}

	public static class VMExtensions
	{
		/// <summary>A header line, then a line per layout</summary>
		public static void ExportCSV (this IEnumerable<LytVM> lyts, string file) =>
			File.WriteAllLines (file, lyts.Take (1).Select (x => string.Join (",", x.Fields ().Select (f => f.Key)))
				.Concat (lyts.Select (x => string.Join (",", x.Fields ().Select (f => Convert.ToString (f.Value, CultureInfo.InvariantCulture))))));
	}
}

namespace Dradetor
{
	public static class WF
	{
		public static class ID
		{
			public const T Released = T.Released, Retracted = T.Retracted, Paused = T.Paused, Deleted = T.Deleted, Finished = T.Finished,
				Removed = T.Removed, OverProd = T.OverProd, Processing = T.Processing, QM = T.QM, Damaged = T.Damaged,
				Maintenance = T.Maintenance, Stamp = T.Stamp, Inspect = T.Inspect;
		}
		public static List<T> Only (params T [] ids) => [.. ids];
	}
}

namespace Dradetor.UI
{
	/// <summary>A job item's part as the run's commands carry it; nothing here reads it back</summary>
	public class PartVM
	{
		public PartVM (Part part, JobItem item, Job job) { }
	}

	/// <summary>UI helpers of the core; the API's own UI class serves the add-ins</summary>
	public static class UIExtns { }
}

namespace Dradetor.Nesting
{
	public enum ENestFlag { None, Price }

	public class NestSheet (Sheet sheet, int priority)
	{
		public Sheet Sheet => sheet;
		public int Priority { get; set; } = priority;
		public int Quantity => sheet.Qty;
		public CAMSettings Settings { get; } = RawMaterial.Find (sheet.RM)?.Settings.CAM ?? new ();
	}

	/// <summary>One sheet of a nesting with the parts placed on it</summary>
	public class Nest (Layout lyt)
	{
		public Layout L => lyt;
		public bool SetLytName { get; set; } = true;
		public string Name
		{
			get => lyt.Name;
			set => lyt.Name = value;
		}
	}

	/// <summary>
	/// Nests the planned pieces of a cut machine: rows of flat rectangles, tallest first, on each sheet
	/// of the same material and thickness in priority order, as often as the sheet's quantity allows.
	/// </summary>
	public class NestActivity
	{
		protected CutMachine? Machine;
		protected List<Plannable> Items = [];
		readonly List<NestSheet> mSheets = [];
		public List<Nest> Nests { get; } = [];

		/// <summary>Null adds the vault's sheets that fit the parts</summary>
		public void AddNestSheets (IEnumerable<NestSheet>? sheets) => mSheets.AddRange (sheets ??
			Sheet.All.Where (s => Items.Any (p => DB.FetchOne<Part> (p.PartID) is { } part && part.Thickness == s.Thickness && part.Material.EqualsIC (s.Material)))
				.Select (s => new NestSheet (s, 0)));

		public Task<bool> DoAsync (ENestFlag flag) => Task.Run (Do);

		public bool Do ()
		{
			Nests.Clear ();
			var todo = Items.SelectMany (p => DB.FetchOne<Part> (p.PartID) is { } part ? Enumerable.Repeat ((p, part), p.Todo) : [])
				.OrderByDescending (x => x.part.Size2D.Y).ToList ();
			var next = DB.Query<int> ("SELECT IFNULL(MAX(ID),0) FROM Layouts");
			foreach (var ns in mSheets.OrderByDescending (x => x.Priority))
				for (int copy = 0; copy < ns.Quantity && todo.Count > 0; copy++)
				{
					var s = ns.Sheet;
					var m = ns.Settings.SheetMargin;
					var gap = (float)ns.Settings.BridgeGap;
					float x = m.Left, y = m.Bottom, row = 0;
					var placed = todo.Where (t => t.part.Thickness == s.Thickness && t.part.Material.EqualsIC (s.Material)).Where (t =>
					{
						var (w, h) = (t.part.Size2D.X, t.part.Size2D.Y);
						if (x + w > s.Width - m.Right)
							(x, y, row) = (m.Left, y + row + gap, 0);
						if (x + w > s.Width - m.Right || y + h > s.Height - m.Top)
							return false;
						(x, row) = (x + w + gap, Math.Max (row, h));
						return true;
					}).ToList ();
					if (placed.Count == 0)
						break;
					placed.ForEach (t => todo.Remove (t));
					var area = placed.Sum (t => t.part.Size2D.X * t.part.Size2D.Y);
					var lyt = new Layout
					{
						Name = $"L{++next:D5}", StateID = S.WAITING, MachineID = Machine?.ID ?? 0, SheetID = s.ID, Material = s.Material, RM = s.RM,
						Thickness = s.Thickness, Width = s.Width, Height = s.Height, Grain = (API.EGrain)(byte)s.Grain, Copies = 1,
						CutLength = placed.Sum (t => 2 * (t.part.Size2D.X + t.part.Size2D.Y)), Hits = placed.Count, PartsArea = area,
						Packing = area / (s.Width * s.Height), TotalParts = placed.Count, RunTime = (int)placed.Sum (t => 2 * (t.part.Size2D.X + t.part.Size2D.Y) / 100),
						LTTPage = PageMap.GetFor (Machine?.ID ?? 0)?.Find (s.Material)?.Find (s.Thickness, s.RM)?.Page.Desc ?? "",
					};
					lyt.Parts.AddRange (placed.GroupBy (t => t.p.JobItem).Select (g => new LytPart { PartID = g.First ().p.PartID, JobItemID = g.Key, Qty = g.Count () }));
					Nests.Add (new Nest (lyt));
				}
			return Nests.Count > 0;
		}

		/// <summary>Saves the layouts, a cut run for each, and moves the items' waiting cut works into it</summary>
		public void SaveResults ()
		{
			foreach (var n in Nests)
			{
				DB.Save (n.L);
				var batch = new Work { Process = EProcess.Cutting, ItemType = EItem.Lyt, ItemID = n.L.ID, MachineID = n.L.MachineID,
					StateID = ERunState.Waiting, Total = n.L.Copies, Todo = n.L.Copies, TSStart = BConverters.Now, TSLast = BConverters.Now };
				DB.Save (batch);
				n.L.Parts.ForEach (lp => DB.Exec ("UPDATE Works SET BatchID={0} WHERE Process={1} AND BatchID=0 AND ItemType={2} AND JobItem={3}",
					batch.ID, EProcess.Cutting, EItem.Part, lp.JobItemID));
			}
		}
	}

	public class InteractiveNesting : NestActivity
	{
		public InteractiveNesting (object? progress) { }

		public void SetParts (CutMachine mac, IEnumerable<Plannable> items)
		{
			Machine = mac;
			Items = items.ToList ();
		}
	}
}
