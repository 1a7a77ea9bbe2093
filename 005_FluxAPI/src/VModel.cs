/*
 * Bridges public view-models to Flux.VModel. For wraps a drawing, model or BendTech object in the
 * matching internal view-model. Subclasses override Draw, GetChildVM and GetXFM, and Q lazily
 * builds a Wrapper that forwards the internal calls back to those overrides.
 */
using System;
using System.Linq;

namespace Flux.API {

public class VModel {
	Flux.VModel mQ;

	public static VModel For(object obj) {
		// Any other object type throws NotSupportedException.
		Flux.VModel q = obj switch {
			Drawing2 dwg => new DrawingVM(dwg.Q),
			Model3 model => new ModelVM(model.Q),
			BendTech bt => new Flux.BendTechVM(bt.Q),
			_ => throw new NotSupportedException()
		};
		return new VModel { mQ = q };
	}
	
	public virtual void Draw() {}
	public virtual VModel GetChildVM(int n) { return null; }
	public virtual Matrix3 GetXFM() { return null; }

	public void Redraw() => Q.Redraw();
	protected void ChildAdded() => Q.Scene?.ChildAdded(Q);

	/// <summary>
	/// For sets mQ directly; for subclasses the first access creates the Wrapper.
	/// </summary>
	internal Flux.VModel Q => mQ ?? (mQ = new Wrapper(this));

	class Wrapper : Flux.VModel {
		readonly VModel mVM;
		internal Wrapper(VModel vm) : base(null) { mVM = vm; }

		/// <summary>
		/// Brackets the user's drawing: hidden-line removal off and colour yellow before it, both
		/// reset after.
		/// </summary>
		public override void Draw() {
			Reset(true);
			mVM.Draw();
			Reset(false);
		}

		public override Flux.VModel GetChildVM(int n) => mVM.GetChildVM(n)?.Q;
		public override Flux.Matrix3 GetXFM() => mVM.GetXFM()?.Q;

		void Reset(bool start) {
			Flux.Lux.NoHLR = start;
			Flux.Lux.Color = start ? Flux.Color32.Yellow : Flux.Color32.Nil;
		}
	}
}

public sealed class GroupVModel : VModel {
	readonly VModel[] mVMs;
	/// <summary>
	/// The array is copied, so later changes to the caller's array are not seen.
	/// </summary>
	public GroupVModel(params VModel[] vms) { mVMs = vms.ToArray(); }
	/// <summary>
	/// An index at or past the count returns null.
	/// </summary>
	public override VModel GetChildVM(int n) => n >= mVMs.Length ? null : mVMs[n];
}

public sealed class XfmVModel : VModel {
	readonly VModel mChild;
	readonly Matrix3 mXfm;
	public XfmVModel(VModel child, Matrix3 xfm) { mChild = child; mXfm = xfm; }
	/// <summary>
	/// The only child sits at index 0.
	/// </summary>
	public override VModel GetChildVM(int n) => n == 0 ? mChild : null;
	public override Matrix3 GetXFM() { return mXfm; }
}

public sealed class SimpleVM : VModel {
	readonly Action mDrawer;
	public SimpleVM(Action drawer) { mDrawer = drawer; }
	public override void Draw() { mDrawer(); }
}	

}
