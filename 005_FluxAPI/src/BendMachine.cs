/*
 * Public view of an engine bend machine, fetched by id through Get and otherwise read-only. It
 * derives from Machine, whose constructor receives the same engine object, and keeps it typed in
 * Q2 so the bend-specific members read it without casts.
 */
namespace Flux.API;

public class BendMachine : Machine
{
   internal readonly Flux.BendMachine Q2;

   protected internal BendMachine (Flux.BendMachine q) : base (q) => Q2 = q;
   internal static BendMachine Wrap (Flux.BendMachine q) => q != null ? new BendMachine (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is BendMachine a && a.Q.Equals (Q);

   /// <summary>
   /// Null when the engine machine for id is not a BendMachine, since the as-cast yields null and
   /// Wrap passes null on.
   /// </summary>
   public static BendMachine Get (string id) => Wrap (Flux.Machine.Get (id) as Flux.BendMachine);

   /// <summary>
   /// Each property below reads the engine machine on every access; the wrapper stores nothing but
   /// Q2.
   /// </summary>
   public string  NCName      => Q2.NCName;
   public double  Tonnage     => Q2.Tonnage;
   public double  TableLength => Q2.TableLength;
   public double  OpenHeight  => Q2.OpenHeight;
   public double  NCXCenter   => Q2.NCXCenter;
   public string  BGSystem    => Q2.BGSystem;
   public bool    BGY1NearY2  => Q2.BGY1NearY2;
   public bool    IsValdano   => Q2.IsValdano;
   public bool    HasSSTable  => Q2.HasSSTable;
   public bool    HasSwivelHemUnit  => Q2.HasSwivelHemUnit;
   public bool    HasSwivelToolUnit => Q2.HasSwivelToolUnit;
   /// <summary>
   /// The machine's maps and extra options, shared with the engine machine.
   /// </summary>
   public Dictionary<string, string> Extra       => Q2.Extra;
   public Dictionary<string, string> MaterialMap => Q2.MaterialMap;
   public Dictionary<string, string> ToolMap     => Q2.ToolMap;
   public Flux.BendAidDef[]     BendAids => Q2.BendAids;
   public Flux.BendMCSettings   Settings => Q2.Settings;
   public Flux.SSConfig         SSConfig => Q2.SSConfig;

   /// <summary>
   /// The file name goes to the engine machine unchanged and its text comes back as given.
   /// </summary>
   public string GetMCDataText (string file) => Q2.GetMCDataText (file);
}
