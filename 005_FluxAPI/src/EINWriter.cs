/*
 * Builds a fixed-width text report for a bent part by filling a template with part details and
 * blocks of table rows. GenerateEIN wraps the given part in a new Part, and the private
 * constructor caches its bend tech, setup, info, cell and machine for the row builders. Generate
 * loads the template once, then passes positional arguments to string.Format. Each Get method
 * returns one block of rows joined by CRLF, so each block must sit at the index its template
 * placeholder expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Flux.Data;
using Flux;
using System.Windows;
using Kit;

namespace Flux.API
{
    public partial class EINWriter
    {
        /// <summary>
        /// Filled on the first Generate call and shared by every instance afterwards.
        /// </summary>
        static string sTemplate;

        BendMachine mMC;
        Flux.BCellTech mCell;
        PartInfo mInfo;
        BendTech mTech;
        BendSetup mSetup;
        Part mPart;

        public static string GenerateEIN(Flux.Part part)
        {
            var w = new EINWriter(new Part(part));
            return w.Generate();
        }

        private EINWriter(Part part)
        {
            mTech = (mPart = part).BendTech;
            mSetup = mTech.Setup;
            mInfo = mPart.Info;
            mCell = mTech.Q.Cell;
            mMC = mTech.Machine;
        }

        string Generate()
        {
            if (sTemplate == null)
                sTemplate = BA.OpenRead("wad:cell/template.ein").ReadAllText();

            var fs = mInfo.FlatSize;
            var ms = mInfo.ModelSize;

            // Argument position is the placeholder index: 0–15 are part details, 16 the machine
            // name, 17–18 upper and lower stations, 19 bends, 20 gripper, 21–22 regrip stations,
            // 23–24 pickup and deposit pallets.
            List<object> args = new List<object> {
                mInfo.CodeFileNameRoot, mInfo.SrcFilename, mInfo.CodeTimestamp.ToString("dd.MM.yyyy HH:mm:ss"), mInfo.Comments,
                mInfo.PartID, mInfo.JobNumber, mInfo.Customer, mInfo.Author, mInfo.NCMaterial, mInfo.Thickness, fs.X, fs.Y,
                ms.X, ms.Y, ms.Z, mInfo.Weight, BNCWriter.CleanMCName(mMC.NCName), GetStations(true), GetStations(false),
                GetBends(), GetGripper(), GetRegripStn(true), GetRegripStn(false), GetPallet(true), GetPallet(false)
            };

            return string.Format(sTemplate, args.ToArray());
        }

        string GetBends()
        {
            var rows = new List<string>();

            // Each bend gives three rows: the main line with the first backgauge position, a line
            // with the negated deduction and the second position, and a separator. Station numbers
            // are printed 1-based. Backgauge Z is shown relative to the die height.
            for (var i = 0; i < mTech.Ops.Length; i++) {
                var op = mTech.Ops[i];
                var inds = op.PunchMounts;
                // The station range runs from the first punch mount to the last, so bend 1 on
                // stations 2 to 4 (0-based) prints " 1" and " 3 -  5".
                var ms = mSetup.GetStationNumber(inds[0]);
                var me = mSetup.GetStationNumber(inds.Final());

                var p1 = op.BGData[0].Position;
                var p2 = op.BGData[1].Position;

                rows.Add($"| {i+1,2} | {op.Kind.XL(),-28} | {op.IntAngle,6:F1} | {ms+1,2} - {me+1,2} | {p1.X,7:F2} {p1.Y,6:F2} {p1.Z - op.DieHeight,6:F2} |");
                rows.Add($"|    | ({-op.Deduction,7:F3} )                   |        |         | {p2.X,7:F2} {p2.Y,6:F2} {p2.Z - op.DieHeight,6:F2} |");
                rows.Add("|----|------------------------------|--------|---------|-----------------------|");
            }
            return Join(rows);
        }

        string GetStations(bool upper)
        {
            var rows = new List<string>();
            var ss = mSetup.Stations.Where(a => a.IsUpper == upper).ToList();

            foreach (var stn in ss) {
                var mts = stn.Mounts.Select(a => mSetup.Mounts[a]).ToList();
                // 1-based sequence numbers of every bend that uses any mount of this station.
                var bnds = mTech.Ops.Where(a => a.Mounts.Intersects(mts)).Select(a => a.SeqNo+1).ToList();
                List<string> nps = new List<string>();

                // Packs the bend numbers two per string, so [1,3,4] gives ["1,3,", "4"], with a
                // trailing comma whenever more numbers follow.
                for (int i = 0; i < bnds.Count; i++) {
                    if (i % 2 == 0)
                        nps.Add("");

                    var j = nps.Count - 1;
                    nps[j] += bnds[i];

                    if (i < bnds.Count - 1)
                        nps[j] += ",";
                }

                // Position among stations of the same side only, counted from 1.
                var k = ss.IndexOf(stn) + 1;

                foreach (var mt in mts) {
                    for (var i=0; i < mt.Pieces.Count; i++) {
                        string row = "|";
                        var p = mt.Pieces[i];
                        var tool = mt.ToolName.Trim(24);
                        // Only the first piece row of a mount shows station, tool, position and
                        // flip; later pieces leave those columns blank.
                        if (i == 0)
                            row += $"{        k,2} | {tool,-24} | {mt.LPosition.RoundN(),4} | {(mt.IsFlipped ? "Yes" : "No ")}  |";
                        else
                            row += $"   |                          |      |      |";

                        row += $" {p.Length.RoundN(),5} | {p.Kind.XL(),-13} | {p.OrderNo, 7} | ";

                        // The pair list is indexed per mount, so every mount starts again at the
                        // first pair, and pairs beyond its piece count are not printed.
                        var np = i < nps.Count ? nps[i] : "";

                        row += $"{np,-7} |";

                        rows.Add(row);
                    }
                    // Each mount ends with a subtotal of its overall length and a separator.
                    rows.Add("|   |                          |      |      | ----- |               |         |         |");
                    rows.Add($"|   |                          |      |      | {mt.Length.RoundN(),5} | Total         |         |         |");
                    rows.Add("|---|--------------------------|------|------|-------|---------------|---------|---------|");
                }
            }
            return Join(rows);
        }

        string GetGripper()
        {
            var rows = new List<string>();
            var name = mCell.Gripper.Name.Trim(21);
            // Sequence range spans 0 to one past the bend count.
            var seqno = $"0-{mTech.Ops.Length + 1}";

            // A cup gripper gets one row per cup; any other gripper gets a single row with the cup
            // columns blank.
            if (mCell.Gripper is Flux.BCupGrip cp) {
                var cfg = mCell.Pickup.GripConfig;

                if (!cfg.Name.IsBlank())
                    name = cfg.Name.Trim(21);

                var cfgc = (BCupGripConfig)cfg;

                for (var i=0; i < cp.NCups; i++) {
                    var active = 1;
                    // Clamping the index lets a short CupType array reuse its last entry for the
                    // remaining cups.
                    var type = cp.CupType[Math.Min(i, cp.CupType.Length - 1)];

                    if (cfgc != null) {
                        type = cfgc.CupType[i];

                        // A configured cup counts as active only when its state is exactly 1.
                        if (cfgc.CupState[i] != 1)
                            active = 0;
                    }

                    var row = "| {0,-21} | {1,-7} | {2,-11} |   {3} | {4,7:F2} {5,7:F2} {6,7:F2}   0.00 |";
                    Flux.Point2 p = cp.CupPos[i];
                    rows.Add(string.Format(row, i == 0 ? name : "", i == 0 ? seqno : "", type, active, p.X, p.Y, cp.DZCup));
                }
            } else {
                var row = "| {0,-21} | {1,-7} |             |     |                                |";
                rows.Add(string.Format(row, name, seqno));
            }

            return Join(rows);
        }

        string GetPallet(bool pickup)
        {
            var rows = new List<string>();
            // Pickup reads the pickup shelf with a count of 1; deposit reads the first deposit's
            // shelf with the plan's total part count.
            var comp = pickup ? mCell.Pickup.Shelf : mCell.Deposits[0].Shelf;
            var c = comp.Corner;
            var nums = pickup ? 1 : mCell.DPlan.CTotalParts;

            rows.Add(string.Format("| 1 | {0,-25} | {1}    |{2,9:F2} {3,9:F2} |    1   |  {4,3}  |", 
                comp.Item.Name.Trim(25), comp.IsTurned90 ? "Yes" : "No ", c.X, c.Y, nums));
            rows.Add("|   |                           |        |                    |        | ----- |");
            rows.Add(string.Format("|   |                           |        |                Total number |  {0,3}  |", nums));
            return Join(rows);
        }

        string Join(List<string> text)
        {
            return string.Join("\r\n", text);
        }
    }
}
