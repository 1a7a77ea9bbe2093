/*
 * Wraps a Flux.BCupGrip as a BGripper, keeping a typed reference for the cup-specific members
 * while the base holds the same object as a gripper. Static lookups and loaders wrap the inner
 * results, and GetCupStatus joins per-cup state from a simulation stage.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Flux;
using System.IO;

namespace Flux.API
{
    public class BCupGrip
        : BGripper
    {
        internal readonly Flux.BCupGrip Q3;

        public ImmutableArray<(int index, bool isUsed, bool isLeaking, Point2 pos)> GetCupStatus(BSimStage stage, bool useAllCups = false)
        {
            // Uses the grip source of the unload phase. Cup status is computed in that source's
            // gripper hold transform, and each cup's leak flag is read from the source's LeakyCups
            // at the same index.
            var source = stage.Q0.GetGripSource(EBPhase.eBUnLoadOp);
            var cups = Q3.GetCupStatus(stage.Q0.Tech.Cell, source, source.GripperHoldXfm, useAllCups);
            // AsImmutableArray wraps the freshly built array without copying it again.
            return ImmutableCollectionsMarshal.AsImmutableArray(cups.Select((cup, i) => (i, cup.IsAt, source.LeakyCups[i], new Point2(cup.Pos))).ToArray());
        }

        protected internal BCupGrip(Flux.BCupGrip q) : base(q) { Q3 = q; }

        internal static BCupGrip Wrap(Flux.BCupGrip q) => q == null ? null : new BCupGrip(q);

        public override string ToString() => Q3.ToString();

        public override int GetHashCode() => Q3.GetHashCode();

        public override bool Equals(object obj) => (obj is BCupGrip a) && a.Q.Equals(Q);

        public Point2[] CupPos => Q3.CupPos.Select(a => new Point2(a)).ToArray();

        public string[] CupType => Q3.CupType;

        public float DZCup => Q3.DZCup;

        public float Radius => Q3.Radius;

        public float ZCup => Q3.ZCup;

        public static BCupGrip[] All => Flux.BCupGrip.All.Select(Wrap).ToArray();

        public static BCupGrip Get(string name) => Wrap(Flux.BCupGrip.Get(name));

        public static BCupGrip LoadFXBGrip(string file) => Wrap(Flux.BCupGrip.LoadFXBGrip(file));

        public static BCupGrip LoadFXBGrip(Stream stm) => Wrap(Flux.BCupGrip.LoadFXBGrip(stm));

        public void Save(Stream stream) => Q3.Save(stream);

        public void SaveAs(string file) => Q3.SaveAs(file);

    }
}
