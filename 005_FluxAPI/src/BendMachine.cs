namespace Flux.API;

public class BendMachine : Machine
{
   internal readonly Flux.BendMachine Q2;

   protected internal BendMachine (Flux.BendMachine q) : base (q) => Q2 = q;
   internal static BendMachine Wrap (Flux.BendMachine q) => q != null ? new BendMachine (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is BendMachine a && a.Q.Equals (Q);
}
