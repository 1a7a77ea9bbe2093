/*
 * Converts a part's bend sequence into a sectioned text program for a press brake control, writes
 * it to a .cxf file, and hands it to annotate-c.exe for further processing. GenerateText streams
 * four sections through one shared StringWriter: a single part-level element, one element per bend
 * step (bumped bends expand into several), then die and punch mount lists. When the machine
 * setting ModevaRA is 0 and tests are not running, it also packs one JPEG per bend into a sibling
 * .img file. AdjustBGPos fills two per-surface caches from machine settings, and the step loop
 * reads the name cache only after AdjustBGPos has filled it for that surface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aero.Gui;
using Flux.Forms;
using static Flux.API.BendTech;
using static Flux.API.Face;

namespace Flux.API;

class CybelecWriter
{
    public CybelecWriter(Part part)
    {
        mTech = part.BendTech; mInfo = part.Info; mMC = mTech.Machine;
    }
    readonly BendTech mTech;
    readonly PartInfo mInfo;
    readonly BendMachine mMC;
    /// <summary>
    /// Keyed by backgauge surface number and filled together by AdjustBGPos on first use of a
    /// surface.
    /// </summary>
    readonly Dictionary<int, string> mBGNames = [];
    readonly Dictionary<int, double[]> mBGAdjust = [];
    /// <summary>
    /// Collects all output lines, so one writer instance should generate text only once.
    /// </summary>
    readonly StringWriter mSW = new();
    /// <summary>
    /// Returns the program text when testing; otherwise writes the .cxf next to the code file, runs
    /// annotate-c.exe on it (passing the .cxf path, code file path and System data folder, in the
    /// local folder), reports a non-zero exit code as error 3006, deletes the .cxf and returns 0.
    /// </summary>
    public object Generate()
    {
        var text = GenerateText();
        var fn = mInfo.CodeFileName;
        var path = Path.ChangeExtension(fn, ".cxf");
        var local = BA.GetLocalFile("");
        var descriptionDir = FX.DataDir + "\\System";

        if (BA.Testing) return text;

        File.WriteAllText(path, text);

        FX.RunHiddenCommandLineApp(BA.GetLocalFile("annotate-c.exe"),
            $@"""{path}"" ""{fn}"" ""{descriptionDir}""",
            out var code, cwd: local);
        if (code != 0)
            Sys.Out(EOut.Error, 3006, code switch { -2 => MiscExtensions.XL(3008), -1 => MiscExtensions.XL(3007), _ => $"{code}" });


        BA.DeleteFile(path);

        return 0;
    }
    void Out(string s) => mSW.WriteLine(s);
    /// <summary>
    /// Element keys are 1-based, and each section's ELEMENTS count must equal the number of ENDEL
    /// blocks written after it.
    /// </summary>
    string GenerateText()
    {
        Out("4 SECTIONS;");

        string[] fields = [
            "SECTION Seq_0;",
            "6 FIELDS; {of 154}",
            "  Epaisseur R;",
            "      Sigma R;",
            " PieceLevel B;",
            " Matr_num_1 A;",
            " Poin_num_1 A;",
            "    Matiere B;",
            "1 ELEMENTS;"
        ];
        fields.ForEach(Out);

        Out($"{{  Thickness[  1]=}}  {mInfo.Thickness};");
        Out($"{{    Tensile[  1]=}}  {mInfo.Tensile};");
        Out("{ PieceLevel[  1]=} 2;");

        // Only the first die and first punch mount feed the part-level element and every bend
        // step; a missing mount prints UNDEF.
        var dieMount = mTech.Setup.Mounts.FirstOrDefault(a => a.Tool is BDie);
        var punchMount = mTech.Setup.Mounts.FirstOrDefault(a => a.Tool is BPunch);

        Out($"{{        Die[  1]=}} '{RemapTool(dieMount, false)}';");
        Out($"{{      Punch[  1]=}} '{RemapTool(punchMount, false)}';");
        var matl = mMC.MaterialMap.SafeGet(mInfo.MatlName, "0");
        Out($"{{    Matiere[  1]=}} {matl};");
        Out("ENDEL");

        string[] fields2 = [
            "SECTION Seq_k;",
            "24 FIELDS; {of 270}",
            "  Rayon_int R;",
            " Matr_seq_k A;",
            " Poin_seq_k A;",
            "    Largeur R;",
            "      Alpha R;",
            "   Pli_type B;",
            "      Axe_X R;",
            "     Axe_X2 R;",
            "      Axe_R R;",
            "     Axe_R2 R;",
            "     Axe_Z1 R;",
            "     Axe_Z2 R;",
            "     Axe_Y1 R;",
            "     Axe_Y2 R;",
            "    Recul_X R;",
            "  Pt_m_haut R;",
            "   BASupApp A;",
            "    PosTole R;",
            "    Bombage I;",
            "    CtrlPli B;",
            "  VarPCTCor R;",
            "  DownPourc R;",
            "    UpPourc R;",
            " PourcPVRem R;"
        ];
        var yabs = mMC.Extra.SafeGet("YAxisAbsolute", "0.0").ToDouble();
        var zabs = mMC.Extra.SafeGet("ZAxisAbsolute", "0.0").ToDouble();
        // Index 9 is the Axe_X2 line, renamed when the Y backgauge axes are absolute.
        if (yabs == 1.0)
            fields2[9] = "     Axe_X1 R;";

        fields2.ForEach(Out);

        var row = 0;

        // GetModevaSteps counts the same rows the nested loop below writes, max(BumpSteps, 1) per
        // bend.
        Out($"{GetModevaSteps()} ELEMENTS;");

        for (int i = 0; i < mTech.BendCount; i++)
        {
            var op = mTech.Ops[i];
            var n = Math.Max(op.BumpSteps, 1);
            for (int j = 0; j < n; j++)
            {
                // Row keeps counting across bends, so bend 1 with 3 bump steps uses keys 1 to 3
                // and bend 2 starts at 4.
                var pk = $"{++row}";
                // Bumped steps print the sheet thickness as radius instead of the bend radius.
                Out($"{{ BendRadius[  {pk}]=}}  {(n > 1 ? mInfo.Thickness : op.Radius)};");
                var isHem = op.Method is "ClosedHem" or "OpenHem";
                // Hem bends look up the die under the tool name plus ".HEM", so a separate hemming
                // die can be mapped.
                Out($"{{      Die_k[  {pk}]=}} '{RemapTool(dieMount, isHem)}';");
                Out($"{{    Punch_k[  {pk}]=}} '{RemapTool(punchMount, false)}';");
                Out($"{{ BendLength[  {pk}]=}}  {op.BendLength.Round(3)};");
                var plitype = op.IsHemPrebend ? 1 : 2;
                if (isHem)
                {
                    Out($"{{      Angle[  {pk}]=}}  UNDEF;");
                    plitype = 4;
                }
                else
                {
                    var ang = op.IntAngle;
                    if (n > 1)
                    {
                        // Spreads the total bend over the steps, with half steps at both ends:
                        // IntAngle 90 with n = 4 gives 30 per middle step and 15 at the ends,
                        // printed as 165, 150, 150, 165.
                        ang = (180 - op.IntAngle) / (n - 1);
                        if (j == 0 || j == n - 1) ang /= 2;
                        ang = 180 - ang;
                    }
                    Out($"{{      Angle[  {pk}]=}}  {ang};");
                }
                Out($"{{   Pli_type[  {pk}]=}}  {plitype};");

                var bg1 = op.BGData[0];
                var bg2 = op.BGData[1];
                var h1 = bg1.Position;
                var h2 = bg2.Position;
                var s1 = bg1.Surface;
                var s2 = bg2.Surface;
                // Both gauges use surface 0 unless they rest on the same surface; negative
                // surfaces are treated as 0.
                if (s1 != s2) s1 = 0;
                if (s1 < 0) s1 = 0;
                if (s2 < 0) s2 = 0;
                // Must run before mBGNames[s1] is read below, because AdjustBGPos is what fills
                // that dictionary.
                h1 = AdjustBGPos(h1, s1);
                h2 = AdjustBGPos(h2, s2);
                var bg11 = h1.Y;
                var bg22 = h2.Y;
                // Moves the gauge back across the flat width as steps advance: 0 on the first
                // step, the full FlatWidth on the last.
                if (n > 1) { var f = op.FlatWidth * j / (n - 1); bg11 -= f; bg22 -= f; }
                // With absolute Y axes, BG2.Y is written relative to BG1.Y; ZAxisAbsolute does the
                // same for Z.
                if (yabs == 1.0) bg22 -= bg11;
                if (zabs == 1.0) h2 = new(h2.X, h2.Y, h2.Z - h1.Z);

                Out($"{{      BG1.Y[  {pk}]=}}  {bg11.Round(3)};");
                Out($"{{      BG2.Y[  {pk}]=}}  {bg22.Round(3)};");
                Out($"{{      BG1.Z[  {pk}]=}}  {h1.Z.Round(3)};");
                Out($"{{      BG2.Z[  {pk}]=}}  {h2.Z.Round(3)};");
                Out($"{{      BG1.X[  {pk}]=}}  {h1.X.Round(3)};");
                Out($"{{      BG2.X[  {pk}]=}}  {h2.X.Round(3)};");

                Out($"{{     Beam.1[  {pk}]=}}  UNDEF;");
                Out($"{{     Beam.2[  {pk}]=}}  UNDEF;");

                Out($"{{ BGPullback[  {pk}]=}}  {bg1.Retraction.Y.Round(3)};");

                var bs = op.Settings;
                var os = op.OpenStroke;
                if (n > 1 && j < n - 1)
                    os = mInfo.Thickness + 6;
                Out($"{{    Opening[  {pk}]=}}  {os};");
                var surf = mMC.Extra.SafeGet("BASupApp", "0");
                var bgn = mBGNames[s1];
                // A blank surface name falls back to the machine's BASupApp setting, or "0".
                Out($"{{     BGFace[  {pk}]=}} '{(bgn.IsBlank() ? surf : bgn)}';");

                // Position of the bend's left end: XPosition 500 with BendLength 200 gives 300.
                Out($"{{   SheetPos[  {pk}]=}}  {(op.XPosition - op.BendLength / 2).Round(3)};");
                Out($"{{   Crowning[  {pk}]=}}  UNDEF;");
                Out($"{{    CtrlPli[  {pk}]=}}  0;");

                Out($"{{   VarPCTCor[ {pk}]=}}  {bs.RamPinchCorrect};");

                // Scales ram speeds by bend speed: BendSpeed 50 gives a factor of 2, so RamVPinch
                // 30 prints 60; results are clamped to 1–100, or 1–300 for the open speed.
                float cs = 1 / op.BendSpeed * 100;

                Out($"{{   DownPourc[ {pk}]=}}  {(bs.RamVPinch * cs).Clamp(1, 100)};");
                Out($"{{     UpPourc[ {pk}]=}}  {(bs.RamVDecompress * cs).Clamp(1, 100)};");
                Out($"{{  PourcPVRem[ {pk}]=}}  {(bs.RamVOpen * cs).Clamp(1, 300)};");

                Out("ENDEL");
            }
        }

        string[] fields3 = [
            "SECTION DefMPstPce;",
            "4 FIELDS;",
            " OutMPstPce A;",
            " PosMPstPce R;",
            " LrgMPstPce R;",
            " InvMPstPce B;"
        ];

        fields3.ForEach(Out);

        var dies = mTech.Setup.Mounts.Where(a => a.Tool is BDie).ToList();
        Out($"{dies.Count} ELEMENTS;");
        // Lists every die mount; the count above is 0 when none exist, matching the empty loop.
        if (dieMount != null)
            foreach (var (dmc, i) in dies.Numbered())
            {
                var pk = $"{i + 1}";
                Out($"{{        Die[  {pk}]=}} '{RemapTool(dmc, false)}';");
                Out($"{{     DiePos[  {pk}]=}}  {dmc.XPosition};");
                Out($"{{  DieLength[  {pk}]=}}  {dmc.Length};");
                Out($"{{       Flip[  {pk}]=}}  {(dmc.IsFlipped ? "1" : "0")};");
                Out("ENDEL");
            }

        string[] fields4 = [
            "SECTION DefPstPce;",
            "5 FIELDS;",
            " OutiPstPce A;",
            "  PosPstPce R;",
            " LargPstPce R;",
            "  InvPstPce B;",
            "CornePstPce B;"
        ];

        fields4.ForEach(Out);

        var punches = mTech.Setup.Mounts.Where(a => a.Tool is BPunch).ToList();
        Out($"{punches.Count} ELEMENTS;");
        if (punchMount != null)
            foreach (var (pmc, i) in punches.Numbered())
            {
                var pk = $"{i + 1}";
                Out($"{{      Punch[  {pk}]=}} '{RemapTool(pmc, false)}';");
                Out($"{{   PunchPos[  {pk}]=}}  {pmc.XPosition};");
                Out($"{{PunchLength[  {pk}]=}}  {pmc.Length};");
                Out($"{{       Flip[  {pk}]=}}  {(pmc.IsFlipped ? "1" : "0")};");
                Out($"{{        Ear[  {pk}]=}}  0;");
                Out("ENDEL");
            }

        // Images are skipped in tests so no files are written.
        var isAnimated = mMC.Extra.SafeGet("ModevaRA", "0").ToInt() == 0 && !BA.Testing;
        if (isAnimated)
        {
            var file = mInfo.CodeFileName;
            var aux = Path.ChangeExtension(file, ".img");
            // Removes any earlier .img because the writer below opens the file without truncating
            // it.
            BA.DeleteFile(aux);
            var names = new List<string>();
            long totalSize = 0;
            for (int i = 0; i < mTech.BendCount; i++)
            {
                var op = mTech.Ops[i];
                // Names images after the .img path with a three-digit bend number, e.g.
                // part-001.jpg.
                var img_path = $"{aux[..^4]}-{i + 1:d3}.jpg";
                var img = op.GetImage(816, 528);
                img.Save(img_path);
                totalSize += new FileInfo(img_path).Length;
                names.Add(img_path);
            }
            using var bw = new BinaryWriter(File.OpenWrite(aux));
            bw.Seek(0, SeekOrigin.End); // Append at end
            bw.Write(Convert.ToByte(0x97));     // Magic
            bw.Write(Convert.ToByte(0x68));     // Magic
            bw.Write(Convert.ToInt16(514));
            // Per-image overhead of 94 bytes is the 4-byte length plus the 9-byte type field and
            // the 81-byte name field written in the loop.
            bw.Write(Convert.ToInt32(totalSize + (mTech.BendCount * (14 + 80))));
            foreach (var n in names)
            {
                var fi = new FileInfo(n);
                bw.Write(Convert.ToInt32(fi.Length + 90));
                WriteString(bw, "JPG", 8);
                var fullname = fi.FullName;
                // Paths longer than 80 characters fall back to the bare file name so they fit the
                // name field.
                fullname = fullname.Length > 80 ? fi.Name : fullname;
                WriteString(bw, fullname, 80);
                bw.Write(File.ReadAllBytes(n));
                fi.Delete();    // No use for jpg once embedded in the IMG file.
            }
        }


        return mSW.ToString();

    }
    int GetModevaSteps()
    {
        int iElements = 0;
        for (int i = 0; i < mTech.BendCount; i++)
        {
            var op = mTech.Ops[i];
            iElements += Math.Max(op.BumpSteps, 1);
        }
        return iElements;

    }
    Point3 AdjustBGPos(Point3 bgpos, int surf)
    {
        // On a surface's first use, reads the comma-separated "BGS{surf}Offset" values as numbers
        // and caches them with the "BGS{surf}Name" setting, which defaults to the surface number.
        if (!mBGAdjust.TryGetValue(surf, out var bga))
        {
            {
                var key = "BGS" + surf + "Offset";
                bga = [.. mMC.Extra.SafeGet(key, "").Split([','], StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => a.ToDouble()).ToList(3)];
                mBGAdjust[surf] = bga;
                key = "BGS" + surf + "Name";
                mBGNames[surf] = mMC.Extra.SafeGet(key, $"{surf}");
            }
        }
        // Adds the first three cached offset values to the gauge position as an X, Y, Z vector.
        return bgpos + new Vector3(bga[0], bga[1], bga[2]);
    }

    string RemapTool(BendMount m, bool isHem)
    {
        // A missing mount maps to UNDEF so its field stays undefined in the output.
        if (m == null) return "UNDEF";
        var key = m.Tool.Name + (isHem ? ".HEM" : "");
        // Uses the machine's tool map, falling back to the tool's own name when no entry matches.
        return mMC.ToolMap.SafeGet(key, m.Tool.Name);
    }
    /// <summary>
    /// Writes a length byte, each character as one byte, then zero padding up to fieldLength, so a
    /// field takes fieldLength + 1 bytes.
    /// </summary>
    static void WriteString(BinaryWriter bw, string str, int fieldLength)
    {
        bw.Write((byte)str.Length);
        str.ForEach(ch => bw.Write((byte)ch));
        for (int i = 0, j = fieldLength - str.Length; i < j; i++)
            bw.Write('\0');
    }
}
