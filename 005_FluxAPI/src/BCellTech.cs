/*
 * Exposes a bend cell setup held in a wrapped Flux.BCellTech: pickup, deposit and separator pallet
 * names and positions, regrip station and gripper pictures, tables of gripper cups and regrip
 * arms, and PNG renderings of the pickup, deposit and separator views. Picture sources and the two
 * tables are built on first read and kept in fields of this wrapper, so each wrapper instance
 * builds them at most once. The second part of the class holds the wrapped reference and forwards
 * identity, text and the remaining members to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Flux;

namespace Flux.API
{
    public partial class BCellTech
    {
        IPictureSource mDepositPartImg;
        /// <summary>
        /// Created on first read and reused afterwards; the other picture sources below follow the
        /// same pattern.
        /// </summary>
        [Rep(4316)] IPictureSource DepositPartImg => mDepositPartImg ?? (mDepositPartImg = new BPartDepositPicture(Q));
        /// <summary>
        /// Reads only the first deposit, so at least one deposit must exist.
        /// </summary>
        [Rep(4318)] string DepositPalletName => Q.Deposits[0].Shelf.Item.Name;
        [Rep(4320)] string DepositPalletPos => ((Flux.Point2)Q.Deposits[0].Shelf.Center).ToS();
        IPictureSource mPickupPartImg;
        [Rep(4315)] IPictureSource PickupPartImg => mPickupPartImg ?? (mPickupPartImg = new BPartPickupPicture(Q));
        [Rep(4317)] string PickupPalletName => Q.Pickup.Shelf.Item.Name;
        [Rep(4319)] string PickupPalletPos => ((Flux.Point2)Q.Pickup.Shelf.Center).ToS();
        IPictureSource mSeparatorPartImg;
        [Rep(3049)] IPictureSource SeparatorPalletImg => mSeparatorPartImg ?? (mSeparatorPartImg = new BPartSeparatorPicture(Q));
        /// <summary>
        /// Null when no component has a separator sheet, while SeparatorPalletPos returns an empty
        /// string in that case.
        /// </summary>
        [Rep(3050)] string SeparatorPalletName => Q.Components.FirstOrDefault(a => a.HasSeparatorSheet)?.Item?.Name;
        [Rep(3051)] string SeparatorPalletPos
        {
            get
            {
                var comp = Q.Components.FirstOrDefault(a => a.HasSeparatorSheet);
                return comp == null ? String.Empty : ((Flux.Point2)comp.Center).ToS();
            }
        }
        IPictureSource mRegripStnImgL;
        IPictureSource mRegripStnImgR;
        /// <summary>
        /// The left and right images differ only in the index passed: 0 for left and 1 for right.
        /// </summary>
        [Rep(4305)] IPictureSource RegripStnImgL => mRegripStnImgL ?? (mRegripStnImgL = new BRegripStnPicture(Q, 0));
        [Rep(4306)] IPictureSource RegripStnImgR => mRegripStnImgR ?? (mRegripStnImgR = new BRegripStnPicture(Q, 1));
        /// <summary>
        /// Prefers the pickup grip configuration's name and falls back to the gripper's name, which
        /// is null when there is no gripper.
        /// </summary>
        [Rep(4303)] public string GripperName => Q.Pickup.GripConfig.Name.IsBlank() ? Q.Gripper?.Name : Q.Pickup.GripConfig.Name;

        BGripperPicture mGripperImg;
        [Rep(4304)] IPictureSource GripperImg => mGripperImg ?? (mGripperImg = new BGripperPicture(Q.GripperBC));
        public BendCellSettings Settings => BendCellSettings.Wrap(Q.Settings);

        BCupGripDatum[] _gripCups;
        [Rep(4550)]
        BCupGripDatum[] GripperCupTable
        {
            get
            {
                if (_gripCups == null)
                {
                    var bc = Q.GripperBC;
                    // A cup gripper gets one datum per cup position and any other gripper gets a
                    // single one, so four cup positions give four data.
                    var cupCount = (bc.Item as Flux.BCupGrip)?.CupPos.Length ?? 1;
                    _gripCups = IntExtensions.Generate(cupCount).Select(i => new BCupGripDatum(bc, i)).ToArray();
                }
                return _gripCups;
            }
        }

        BRegripStnArm[] _arms;
        [Rep(4313)]
        BRegripStnArm[] RegripStnArms
        {
            get
            {
                if (_arms == null)
                {
                    var arms = new List<BRegripStnArm>();
                    // Arms are listed station by station in component order, one per Y pin:
                    // stations with 2 and 3 pins give 5 arms with indices 0, 1 then 0, 1, 2.
                    var stns = Q.Components.Where(a => a.Item is Flux.BRegripStn).ToList();
                    foreach (var comp in stns)
                    {
                        var stn = (Flux.BRegripStn)comp.Item;
                        for (int i = 0; i < stn.YPins.Length; ++i)
                            arms.Add(new BRegripStnArm(comp, i));
                    }
                    _arms = arms.ToArray();
                }
                return _arms;
            }
        }
        /// <summary>
        /// Builds a viewpoint from the two rotations, renders the figure at the given size and
        /// background, and encodes its bitmap as PNG bytes.
        /// </summary>
        public byte[] GetPickupPNG(double rotX, double rotY, int width, int height, Color32 backgroundColor) => ToPNG(Q.GetPickupFig(new Flux.Viewpoint(rotX, rotY), width, height, backgroundColor.Q));
        public byte[] GetDepositPNG(double rotX, double rotY, int width, int height, Color32 backgroundColor) => ToPNG(Q.GetDepositFig(new Flux.Viewpoint(rotX, rotY), width, height, backgroundColor.Q));
        public byte[] GetSeparatorPNG(double rotX, double rotY, int width, int height, Color32 backgroundColor) => ToPNG(Q.GetSeparatorFig(new Flux.Viewpoint(rotX, rotY), width, height, backgroundColor.Q));

        static byte[] ToPNG(Flux.Figure fig) => fig.Bitmap.ToPNG();
    }


    public partial class BCellTech
    { 
        internal readonly Flux.BCellTech Q;

        protected internal BCellTech(Flux.BCellTech q) { Q = q; }

        /// <summary>
        /// Passes null through, so a missing inner object maps to null rather than to a wrapper.
        /// </summary>
        internal static BCellTech Wrap(Flux.BCellTech q) => q == null ? null : new BCellTech(q);

        public override string ToString() => Q.ToString();

        public override int GetHashCode() => Q.GetHashCode();

        /// <summary>
        /// Equality and hash code follow the wrapped object, so two wrappers made by separate Wrap
        /// calls over the same object compare equal.
        /// </summary>
        public override bool Equals(object obj) => (obj is BCellTech a) && a.Q.Equals(Q);

        public Point3 CameraPos => new Point3(Q.CameraPos);

        /// <summary>
        /// Builds a new immutable array of fresh wrappers on each read.
        /// </summary>
        public ImmutableArray<BCComponent> Components => Q.Components.Select(BCComponent.Wrap).ToIArray();

        public BGripper Gripper => BGripper.Wrap(Q.Gripper);

        public bool HasSeparatorSheet => Q.HasSeparatorSheet;

        public Mechanism SimMech => Mechanism.Wrap(Q.SimMech);

        public bool UsingJawGripper => Q.UsingJawGripper;

        public void Apply(IReadOnlyList<double> axes) => Q.Apply(axes);

        public void Dump(TextWriter tw) => Q.Dump(tw);
    }
}
