/*
 * Gives access to bump and pre-bend settings, setup assignment and ungrouping for one bend
 * operation. It works through an inner Flux.BendOpGlob that is created on first use rather than in
 * the constructor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Flux;

namespace Flux.API
{
    public class BendOpGlob
    {
        Flux.BendOpGlob mGlob;
        BendOp mOp;

        public BendOpGlob(BendOp op)
        {
            this.mOp = op;
        }

        public double BumpSteps { get => Glob.BumpSteps; set => Glob.BumpSteps = value; }

        public bool IsBumping { get => Glob.IsBumping; set => Glob.IsBumping = value; }

        public double PreBendAngle { get => Glob.PrebendAngle; set => Glob.PrebendAngle = value; }

        public bool PreBending { get => Glob.PreBending; set => Glob.PreBending = value; }

        public void AssignSetup(int setupNo, int stationNo = -1) => Glob.AssignSetup(setupNo, stationNo);

        public void UngroupBend() => Glob.UngroupBend();

        Flux.BendOpGlob Glob
        {
            get
            {
                // Built once: a new list is stored in TempSet and the same list is passed to GetUI
                // before the instance is returned, and every later property access and call reuses
                // it.
                if (mGlob == null)
                {
                    mGlob = new Flux.BendOpGlob(mOp.Q);
                    mGlob.GetUI(mGlob.TempSet = new List<GElement>());
                }
                return mGlob;
            }
        }
    }
}
