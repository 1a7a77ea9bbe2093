/*
 * Groups several bend operations through an inner Flux.BendOpsGlob, which is built on first use
 * from the ops passed in.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Flux;

namespace Flux.API
{
    public class BendOpsGlob
    {
        Flux.BendOpsGlob mGlob;
        BendOp[] mOps;

        public BendOpsGlob(BendOp[] ops)
        {
            this.mOps = ops;
        }

        public void GroupBends(bool zbend) => Glob.GroupBends(zbend);
       
        Flux.BendOpsGlob Glob
        {
            get
            {
                if (mGlob == null)
                {
                    // The caller's array is kept by reference and read only here, so the op set is
                    // fixed at the first call.
                    mGlob = new Flux.BendOpsGlob(mOps.Select(a => a.Q).ToArray());
                    mGlob.GetUI(mGlob.TempSet = new List<GElement>());
                }
                return mGlob;
            }
        }
    }
}
