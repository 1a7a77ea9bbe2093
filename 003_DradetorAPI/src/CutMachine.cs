/*
 * Wraps an internal cut machine for the public API, passing through its CAM, code-sender and
 * NC-extension settings; Get returns null unless the ID resolves to a cut machine.
 */
namespace Dradetor.API {
  public class CutMachine : Machine {
    internal Dradetor.CutMachine Q2;

    internal CutMachine(Dradetor.CutMachine q) : base(q) => Q2 = q;

    internal static CutMachine Wrap(Dradetor.CutMachine cm)
      => cm == null ? null : new CutMachine(cm);

    public static CutMachine Get(int id) => Machine.Get(id) as CutMachine;

    public bool IsMCAM => Q2.IsMCAM;

    public string CodeSender => Q2.CodeSender;

    public Dictionary<string, object> CSArgs => Q2.CSArgs;

    public string NCExtension => Q2.NCExtension;
  }
}
