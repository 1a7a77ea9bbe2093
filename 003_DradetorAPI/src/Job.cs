using Dradetor;

namespace Dradetor.API;
public class Job : Document {
  Dradetor.Job Q;

  /// <summary>
  /// A new job starts in the NEW state with no ID; the job number is assigned on the first Save.
  /// </summary>
  public Job(string jobref) : this(new Dradetor.Job {
    JobRef  = jobref,
    StateID = S.NEW
  }) {}

  List<Item> mItems = new();
  bool mLoaded = false;

  internal Job(Dradetor.Job job) : base(job) => Q = job;

  public IReadOnlyList<Item> Items => LoadItems();

  public int JobNumber => Q.JobNumber;

  public string JobRef {
    get => Q.JobRef;
    set => Q.JobRef = value;
  }

  /// <summary>
  /// Completed state short-circuits. Otherwise the cached status is reset first so layout changes
  /// made elsewhere are seen; any error makes it false, and all ordered pieces must be in a cutting
  /// or bending queue or completed.
  /// </summary>
  public bool NestCompleted {
    get {
      if(Q.StateID == S.COMPLETED) return true;

      JobStatus.Reset(Q.ID); // If the layout-status has changed externally
      var stats = JobStatus.Get(Q.ID, false);
      if(stats.NestError > 0 || stats.Error > 0 || stats.SheetError > 0)
        return false;
      return stats.InCutQ+stats.InBendQ+stats.Completed == stats.Ordered;
    }
  }

  public IEnumerable<Part> Parts
    => (from i in Items select i.Part).NonNull().Distinct();

  public IEnumerable<(Id, ERunState)> GetLyts()
    => from x in Q.GetLyts() select (x.Item1, x.Item2);

  #region Update
  /// <summary>
  /// Add a part to this job.
  /// </summary>
  /// <param name="part">Part to be included in job. Can't be null. </param>
  /// <param name="qty">Number of pieces to be ordered.</param>
  /// <returns>New Job.Item object added.</returns>
  public Item AddPart(Part part, int qty = 1) {
    ArgumentNullException.ThrowIfNull(part, nameof(part));
    var item = new Item(this, part) {
      Qty = qty
    };
    // New items inherit due date and customer from the last item; the first item is due three days
    // from today.
    if(mItems.Count > 0) {
      var last = mItems.Last();
      item.DueDate  = last.DueDate;
      item.Customer = last.Customer;
    } else {
      item.DueDate = DateTime.Today.AddDays(3);
    }
    mItems.Add(item);
    // Kept in step with the record's item list so both are saved together.
    Q.Items.Add(item.Q);
    return item;
  }

  /// <summary>
  /// Remove an item from the job. Note, once you call Save(), this item is
  /// considered to be deleted from the job and can't be added ever.
  /// </summary>
  /// <param name="item">Item to be deleted.</param>
  /// <returns>True if deleted.</returns>
  public bool Remove(Item item) {
    if(!mItems.Remove(item)) return false;
    Q.Items.Remove(item.Q);
    return true;
  }

  /// <summary>
  /// Save this job either after adding parts or otherwise.
  /// </summary>
  public override void Save() {
    int jobnumber = Q.JobNumber;
    // Only an unsaved job gets a job number, file name and author.
    if(Q.ID.IsNil()) {
      jobnumber = Q.JobNumber = PX.GetNextJobNumber();
      Q.Name = Q.JobNumber + ".job";
      Q.AuthorName = DB.UserName;
    }

    // First save the new parts to save on updates.
    var ps = from x in mItems where Util.IsNil(x.PartID) select x;
    Repo.AddParts(from x in ps select x.Part);
    ps.ForEach(Item.OnPartUpdate);

    // Assign each item a unique PO # if not assigned/user-defined.
    int nPO = 0;
    mItems.ForEach(x => {
      if(!x.Customer.IsBlank()) Dradetor.Customer.Add(x.Customer);

      var jitx = x.Q;
      if(jitx.ID.IsNil()) {
        string po;
        if(jitx.OrderID == 0)
          po = PX.NewPONumber(jobnumber, ++nPO);
        else
          // If the parts is proposed, this PO will be changed at submission.
          po = $"OR{jitx.OrderID}";

        // A user-set PO number is never overwritten.
        if(x.PONumber.IsBlank()) x.PONumber = po;
      }
    });

    base.Save();
    // Marks items as loaded so LoadItems will not append stored items on top of the ones already
    // held.
    mLoaded = true; // as the child objects are saved.
  }

  /// <summary>
  /// Reloads the job from a fresh database set and replaces Q. Returns false when the job has no
  /// layouts.
  /// </summary>
  public bool SendLayouts(bool markComplete = false,
                          bool approveall = true) {
    DBSet db = new(true);
    var j = new JobVM(Q = db.Jobs[Q.ID]);
    if(j.Lyts.IsBlank()) return false;

    bool res = false;
    // First MarkComplete
    if(markComplete) {
      var lytC = j.Lyts.Where(x => x.Item.StateID == S.RUNNING &&
                                   x.WorkState != S.COMPLETED);
      foreach(var lyt in lytC) {
        res |= T.MarkComplete.Apply(lyt.Item, lyt);
      }
    }
    // Approve
    if(approveall) {
      var lytA = j.Lyts.Where(x => x.Item.StateID == S.WAITING);
      foreach(var lyt in lytA) {
        // Any waiting layout makes the result true, even if approval fails.
        res = true;
        var args = new TArgs(T.Approve, db.Lyts[lyt.ID], lyt) { Silent = true };
        if(args.Apply() && markComplete) {
          // Completion failures after approval are ignored so the other layouts still get
          // approved.
          try{ res |= T.MarkComplete.Apply(lyt.Item, lyt); }
          catch {}
        }
      }
    }

    if(res) {
      j.Refresh();
      // Above calls can potentially update job state to COMPLETED.
      if(j.Lyts.All(x => x.WorkState == S.COMPLETED)) {
        T.Complete.Apply(j.Item, j);
      }

      Q = j.Item; // because we updated the structure here above.
      res = true;
    }

    return res;
  }

  public override string ToString() => JobRef;
  #endregion Update

  #region Foundation
  /// <summary>
  /// Unsaved jobs return the in-memory list; a saved job loads its items once, replacing Q with the
  /// stored record.
  /// </summary>
  List<Item> LoadItems() {
    if(Util.IsNil(this.ID) || mLoaded)
      return mItems;

    mLoaded = true;
    Q = DB.Load<Dradetor.Job>(this.Q.ID);
    mItems.AddRange(from ji in Q.Items select new Item(this, ji));
    return mItems;
  }

  void LoadParts() {
    if(Util.IsNil(ID)) return;
    var db = new DBSet(false);
    db.Parts.Load(from x in Q.Items select x.PartID);
    // Fetches all parts in one batch instead of one query per item.
    Items.ForEach(x => x.Part = new Part(db.Parts[x.Q.PartID]));
  }

  public static Job ByID(Id id) => Wrap(DB.FetchOne<Dradetor.Job>(id));

  public static Job ByName(string name)
    => Wrap(DB.FetchOne<Dradetor.Job>(name));

  public static Job ByJobRef(string jobref)
    => QueryOne("JobRef={0}", jobref);

  public static IReadOnlyList<Job> Query(string where, params object[] args) {
    // Query ensures that nobody gets to see non-jobs.
    where = "(" + where + ") AND JobNumber > 0";
    return DB.Fetch<Dradetor.Job, Job>(job => new Job(job),
                                   new QueryBuilder<Dradetor.Job>(where, args));
  }

  public static Job QueryOne(string where, params object[] args)
    => Wrap(DB.FetchOne<Dradetor.Job>(where, args));

  internal static Job Wrap(Dradetor.Job obj)
    => (obj == null) ? null : new Job(obj);
  #endregion Foundation

  public class Item {
    internal readonly JobItem Q;
    internal Item(Job job, Part part) : this(job, new JobItem()) {
      Part = part;
      OnPartUpdate(this);
    }

    internal Item(Job j, JobItem ji) {
      this.Job = j;
      Q = ji;
    }

    public Id ID => Q.ID;

    public string Customer {
      get => Q.Customer;
      set => Q.Customer = value;
    }

    public DateTime DueDate {
      get => BConverters.DueToDT(Q.DueDate);
      set => Q.DueDate = BConverters.DTToDue(value);
    }

    public Id JobID => Q.JobID;

    internal Job Job { get; private set; }

    Part mPart = null;
    public Part Part {
      get {
        if(mPart != null) return mPart;
        // Loading fills the parts of every item in the job, not just this one.
        this.Job.LoadParts();
        return mPart;
      }
      internal set => mPart = value;
    }

    public Id PartID => Q.PartID;
    public short PartRevision => Q.PartRevision;
    public string PartName {
      get => Q.PartName;
      set => Q.PartName = value;
    }

    public string PONumber {
      get => Q.PONumber;
      set => Q.PONumber = value;
    }

    public EPriority Priority {
      get => Q.Priority;
      set => Q.Priority = value;
    }

    public int Qty {
      get => Q.Qty;
      set => Q.Qty = value;
    }

    public override string ToString() => $"{PartName}:{PONumber}:{Qty}";

    internal static void OnPartUpdate(Item item) {
      // Items with no part keep their stored part ID and name.
      if(item.Part == null) return;
      item.Q.PartID = item.Part.ID;
      item.Q.PartName = item.Part.Name;
    }
  }
}
