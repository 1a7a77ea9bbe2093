/*
 * Wraps an internal bend machine for the public API, exposing its NC extension; Get returns null
 * unless the ID resolves to a bend machine.
 */
namespace Dradetor.API {
  public class BendMachine : Machine {
    internal Dradetor.BendMachine Q2;

    internal BendMachine(Dradetor.BendMachine q) : base(q) => Q2 = q;

    internal static BendMachine Wrap(Dradetor.BendMachine bm)
      => bm == null ? null : new BendMachine(bm);

    public static BendMachine Get(int id) => Machine.Get(id) as BendMachine;

    public string NCExtension => Q2.NCExtension;
  }
}
