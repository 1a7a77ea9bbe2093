/*
 * Exposes an internal Flux.NestSheet: grain, priority, quantity and name write through, while
 * Margin and Size return new read-only value wrappers on each access.
 */
using Flux;

namespace Flux.API {

public class NestSheet {

	internal readonly Flux.NestSheet Q;

	internal NestSheet(Flux.NestSheet q) { Q = q; }
	internal static NestSheet Wrap(Flux.NestSheet q) { return q == null ? null : new NestSheet(q); }

	[Rep((EGTag) 909)]
	public EGrain Grain { get => Q.Grain; set => Q.Grain = value; }

	[Rep(6265, Semantics = ESemantics.Read)]
	public Margin2 Margin => new Margin2(Q.Margin);

	[Rep(6266)]
	public int Priority { get => Q.Priority; set => Q.Priority = value; }

	[Rep(6267)]
	public int Qty { get => Q.Qty; set => Q.Qty = value; }

	[Rep(6268, Semantics = ESemantics.Read)]
	public Size2 Size => new Size2(Q.Size);
	
	public string Name { get => Q.Name; set => Q.Name = value; }
}

}
