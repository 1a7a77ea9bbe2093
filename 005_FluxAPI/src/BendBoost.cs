#define USEBASE

using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using Flux;

#if USEBASE
using Flux.Wraps;
#endif

namespace Flux.API
{
    /// <summary>
    /// bend-boost command line interface (BCLI) implemented in separate of graphics application
    /// </summary>
    public class BendBoost
    {
        public BendBoost() { }
        public BendBoost(string fxPath)
        {
            Part = Part.Wrap(FX.LoadPart(fxPath, Flux.Part.EFXLoadFlags.All));
        }

        public BendBoost(Stream fxFileStream)
        {
            Part = Flux.API.Part.LoadFX(fxFileStream);
        }

        #region Public Properties

        public List<Msg> Messages { get; } = new List<Msg>();
        public List<OutputFile> Outputs { get; } = new List<OutputFile>();

        public string Author { get; set; }
        public string Comment { get; set; }
        public string Customer { get; set; }
        public ESurface PartSurface { get; set; }
        public EFilm PartFilm { get; set; }
        public ETreatment PartTreatment { get; set; }

        public string GeometryFile { get; set; }
        public string MeshesFile { get; set; }

        public string Material { get; set; }
        public float TensilStrength { get; set; }
        public string NCMaterialName { get; set; }
        public float Density { get; set; }
        public string BendMaterial { get; set; }
 
        public string NCReleasePath { get; set; }
        public string Workplace { get; set; }

        public EBendCalc BendDeductionCalculation { get; set; }

        public ELanguage UILanguage { get; set; }
        public EUnit UIUnit { get; set; }

        public ELanguage SetupPlanLanguage { get; set; }
        public EUnit SetupPlanUnit { get; set; }

        public EGapFlags GeometryAdapt { get; set; }
        public string ToolList { get; set; }

        private bool mUnfoldedPartChanged;
        public bool UnfoldedPartChanged => mUnfoldedPartChanged;

        public string Name { get; set; }

        public int DlcNumber { get; set; } = -1;

        public Part Part { get; private set; }

        public string DwgNumber { get; set; }
        #endregion

        #region Public Funcs
        
        public bool DoAutoCompute()
        {
            try
            {
                BA.BoostCmd = "AUTOCOMPUTE";
                Part = Part.Wrap(SetDataAndCalculate(Load()));
                if (Part == null)
                {
                    return false;
                }
                GenerateMessages(Part.Q);
                mUnfoldedPartChanged = (Part.Flags & Part.EFlags.GAPAdjusted) != 0;
                return true;
            }
            finally
            {
                BA.BoostCmd = null;
            }
            
        }
        public bool UpdateBendSolution()
        {
            Part = Part.Wrap(SetDataAndCalculate(Part.Q));
            if (Part == null)
            {
                return false;
            }
            GenerateMessages(Part.Q);
            mUnfoldedPartChanged = (Part.Flags & Part.EFlags.GAPAdjusted) != 0;
            return true;
        }

        public void GenerateOutputs(bool console, bool forceSave, string outputDir)
        {
            if (Part == null)
            {
                return;
            }
            var language = FX.Env.Language;
            var uiunit = Hub.GetUIUnit();
            try
            {
                FX.SetLanguage(SetupPlanLanguage);
                Hub.SetUIUnit(UIUnit);
                if (console)
                {
                    LuxPanel.Create(true);
                }
                if (Part.BendTech != null)
                {
                    var bt = Part.Q.BendTech;
                    bt.Settings.Outputs.BendCodeDestination = outputDir;
                    bt.Settings.Outputs.BendRepDestination = outputDir;
                    if (bt.ErrorCount == 0 | forceSave || bt.OverbendBNC)
                    {
                        bt.GenAllOutputs(true);
                        Outputs.AddRange(GetOutputFilesFromProgOutputs(bt.Outputs));
                    }
                }
                else if (Part.FoldTech != null)
                {
                    var ft = Part.Q.FoldTech;
                    ft.Settings.Outputs.FoldCodeDestination = outputDir;
                    ft.Settings.Outputs.FoldRepDestination = outputDir;
                    if (ft.ErrorCount == 0 | forceSave)
                    {
                        ft.GenAllOutputs(s => true);
                        Outputs.AddRange(GetOutputFilesFromProgOutputs(ft.Outputs));
                    }
                }
                var outputfile = GeometryFile;
                if (outputfile.IsBlank())
                {
                    outputfile = Path.Combine(outputDir, Path.GetFileName(Part.Info.FileName));
                } 
                else
                {
                    if (outputfile.ToUpper().EndsWith(".FX"))
                    {
                        outputfile = outputfile[..^3] + "-out";
                    }
                    outputfile = Path.ChangeExtension(outputfile, ".fx");
                    outputfile = Path.Combine(outputDir, Path.GetFileName(outputfile));
                }
                Part.SaveFX(outputfile);
                var outfile = Path.ChangeExtension(outputfile, ".out");
                Part.Q.Model.GenOutFileForBoost(outfile);
                Outputs.Add(new OutputFile(outputfile, EOutputKind.FX));
                Outputs.Add(new OutputFile(outfile, EOutputKind.OUT));
            }
            finally
            {
                FX.SetLanguage(language);
                Hub.SetUIUnit(uiunit);
            }
        }

        public static List<Msg> GetMessagesFromFX(string fxFile)
        {
            BendBoost bb = new BendBoost();
            var part = FX.LoadPart(fxFile, Flux.Part.EFXLoadFlags.All);
            bb.GenerateMessages(part);
            return bb.Messages;
        }


        public static TranslatedMsg TranslateMessage(Msg m)
        {
            var tmsg = new TranslatedMsg();
            tmsg.ErrorID = (int)(m.E);
            var oldLang = FX.Env.Language;
            if (m.EB != 0 || m.EB2 != 0 || m.EC != 0)
            {
                for (int i = 1; i < 25; i++)
                {
                    var lang = (ELanguage)i;
                    FX.SetLanguage(lang);
                    var stage = (m.Args[0] as ISimStage).Name;
                    string enumText = null;
                    if (m.EB != 0)
                    {
                        if (BSimCell.ErrId.TryGetValue(m.EB, out var id))
                        {
                            enumText = id.XL();
                        }
                        else
                        {
                            enumText = m.EB.XL();
                        };
                    }
                    else if (m.EB2 != 0)
                    {
                        if (BSimCell.ErrId2.TryGetValue(m.EB2, out var id))
                        {
                            enumText = id.XL();
                        }
                        else
                        {
                            enumText = m.EB2.XL();
                        };
                    }
                    else if (m.EC != 0)
                    {
                        if (BSimCell.CErrId.TryGetValue(m.EC, out var id))
                        {
                            enumText = id.XL();
                        }
                        else
                        {
                            enumText = m.EC.XL();
                        };
                    }
                    tmsg.Msg.Add(lang.ToString(), $"{stage}: {enumText}");            
                }
                for (int i = 1; i < m.Args.Length; i++)
                {
                    tmsg.Args.Add(m.Args[i].ToString());
                }
            } 
            else
            {
                for (int i = 1; i < 25; i++)
                {
                    var lang = (ELanguage)i;
                    FX.SetLanguage(lang);
                    tmsg.Msg.Add(lang.ToString(), m.E.XL());
                }
                foreach (var arg in m.Args)
                {
                    tmsg.Args.Add(arg?.ToString());
                }
            }
            FX.SetLanguage(oldLang);
            return tmsg;        
        }


        public class Msg
        {
            public bool Error;
            public FBoost.E E;
            public EBStatus EB;
            public EBStatus2 EB2;
            public EBCStatus EC;
            public object[] Args;
        }

        public class TranslatedMsg
        {
            public int ErrorID;
            public Dictionary<string, string> Msg = new Dictionary<string, string>();
            public List<string> Args { get; set; } = new List<string>();
        }

        public class OutputFile
        {
            public string FilePath;
            public EOutputKind FileType;
            public OutputFile(string filePath, EOutputKind fileType)
            {
                FilePath = filePath;
                FileType = fileType;
            }
        }

        public enum EOutputKind
        {
            NC,
            Report,
            OUT,
            FX
        }

        public static class KB40Writer
        {
            public static string GetJson(FoldTech tech)
            {
                var toplevel = new System.Text.Json.Nodes.JsonObject();
                toplevel["nextWorkplaceLoadingDeviceComponents"] = GetLoadingDeviceComponents(tech, out var deviceMap);
                toplevel["nextWorkplacePartPickupInfo"] = GetPartPickupInfo(tech, deviceMap);
                return toplevel.ToJsonString(new System.Text.Json.JsonSerializerOptions() { WriteIndented = true });
            }

            private static System.Text.Json.Nodes.JsonArray GetLoadingDeviceComponents(FoldTech tech, out Dictionary<string, int> deviceMap)
            {
                deviceMap = new Dictionary<string, int>();
                var deviceId = 0;
                var jLoadingDeviceComponents = new System.Text.Json.Nodes.JsonArray();
                foreach (var stack in tech.Centering.KB40Stacks)
                {
                    if (IsValidForOutput(stack))
                    {
                        var headConfig = HeadConfig(stack);
                        if (!deviceMap.ContainsKey(headConfig))
                        {
                            jLoadingDeviceComponents.Add(new System.Text.Json.Nodes.JsonObject()
                            {
                                ["loadingDeviceComponentId"] = deviceId,
                                ["shape"] = GenerateWW(HeadDrawing(stack.Q.Flags, tech.Q.QPallet.Config)),
                            });
                            deviceMap[headConfig] = deviceId++;

                        }

                        Flux.Drawing2 HeadDrawing(KB40Pallet.Data.EFlags flags, Flux.KB40Config config)
                        {
                            var dwg = new Flux.Drawing2();

                            void AddPlineIf(KB40Pallet.Data.EFlags cond, Flux.Pline pline)
                            {
                                if (flags.HasFlag(cond))
                                {
                                    AddPline(pline);
                                }
                            }

                            void AddPline(Flux.Pline pline)
                            {
                                dwg.Entities.Add(new Flux.E2Pline(pline.Clone()));
                            }

                            AddPlineIf(KB40Pallet.Data.EFlags.Lower, config.LowerVacuumOutline);
                            AddPlineIf(KB40Pallet.Data.EFlags.Upper, config.UpperVacuumOutline);
                            if (FX.Settings.Fold.AdditionalCenterPad)
                            {
                                AddPlineIf(KB40Pallet.Data.EFlags.Central, Flux.KB40Config.AdditionalVacuumOutline);
                            }
                            AddPline(config.HeadOutline);
                            return dwg;
                        }

                    }
                }
                return jLoadingDeviceComponents;
            }

            private static System.Text.Json.Nodes.JsonObject GetPartPickupInfo(FoldTech tech, Dictionary<string, int> deviceMap)
            {
                var jPartPickupInfoForValidPartRotationIntervals = new System.Text.Json.Nodes.JsonArray();
                var stacksCache = new HashSet<string>();
                foreach (var stack in tech.Centering.KB40Stacks)
                {
                    if (IsValidForOutput(stack))
                    {
                        var partBoundsLocal = tech.Q.Owner.Dwg.Bound;
                        var config = tech.Q.QPallet.Config;
                        var headRotAngle = stack.Q.PickupTheta;
                        var partBounds = stack.Q.PartOutline.Bound;
                        var xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent = -partBounds.XMin + stack.Q.HeadPos.X;
                        var yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent = -partBounds.YMin + stack.Q.HeadPos.Y;
                        if (config.IsKB40V2)
                        {
                            var cosa = Math.Cos(headRotAngle);
                            var sina = Math.Sin(headRotAngle);
                            var delta = config.HeadRotCenter;
                            xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent += delta.X * (1 - cosa) + delta.Y * sina;
                            yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent += delta.Y * (1 - cosa) - delta.X * sina;
                        }
                        if (MiscExtensions.EQ(stack.BoostTheta, 90))
                        {
                            (yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent) = (partBoundsLocal.YSpan.Length - xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent);
                        }
                        if (MiscExtensions.EQ(stack.BoostTheta, 180))
                        {
                            (yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent) = (partBoundsLocal.YSpan.Length - yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, partBoundsLocal.XSpan.Length - xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent);
                        }
                        if (MiscExtensions.EQ(stack.BoostTheta, 270))
                        {
                            (yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent) = (xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent, partBoundsLocal.XSpan.Length - yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent);
                        }
                        var nextWorkplacePartPickupInfo = new System.Text.Json.Nodes.JsonObject()
                        {
                            ["partRotationIntervalBegin"] = stack.BoostTheta,
                            ["partRotationIntervalEnd"] = stack.BoostTheta,
                            ["positionedLoadingDeviceComponents"] = new System.Text.Json.Nodes.JsonArray()
                            {
                                    new System.Text.Json.Nodes.JsonObject()
                                    {
                                        ["loadingDeviceComponentId"] = deviceMap[HeadConfig(stack)],
                                        ["loadingDeviceRotationAngle"] = stack.BoostTheta is 90 or 270 ? stack.BoostTheta * -1 + headRotAngle.R2D() : stack.BoostTheta + headRotAngle.R2D(),
                                        ["xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent"] = xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent,
                                        ["yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent"] = yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent
                                    }
                            }
                        };
                        var serialized = nextWorkplacePartPickupInfo.ToString();
                        if (!stacksCache.Contains(serialized))
                        {
                            jPartPickupInfoForValidPartRotationIntervals.Add(nextWorkplacePartPickupInfo);
                            stacksCache.Add(serialized);
                        }
                    }
                }
                return new System.Text.Json.Nodes.JsonObject()
                {
                    ["partPickupInfoForValidPartRotationIntervals"] = jPartPickupInfoForValidPartRotationIntervals
                };
            }

            private static string HeadConfig(KB40Memo stack)
            {
                var configs = new[] {
                        (KB40Pallet.Data.EFlags.Upper, "Upper"),
                        (KB40Pallet.Data.EFlags.Central, "Central"),
                        (KB40Pallet.Data.EFlags.Lower, "Lower"),
                        };
                return string.Concat(configs
                    .Where(f => (int)(stack.Q.Flags & f.Item1) > 0)
                    .Select(f => f.Item2));
            }

            private static bool IsValidForOutput(KB40Memo stack) => stack.OutputXML == 1 || (stack.OutputXML == -1 && !stack.Error);


            private static System.Text.Json.Nodes.JsonObject GenerateWW(Flux.Drawing2 dwg)
            {
                if (dwg == null)
                {
                    return null;
                }
                return new System.Text.Json.Nodes.JsonObject()
                {
                    ["regions"] = new System.Text.Json.Nodes.JsonArray()
                    {
                        new System.Text.Json.Nodes.JsonObject() {
                            ["outerContour"] = GetPline(ClosestPlineByArea(PlineBoolean.DoOperation(PlineBoolean.EOp.Or, dwg.OuterPlines), dwg.Area))
                        }
                    }
                };

                Flux.Pline ClosestPlineByArea(IEnumerable<Flux.Pline> lines, double targetArea)
                {
                    if (lines == null)
                    {
                        return null;
                    }
                    return lines
                        .Where(line => line != null)
                        .MinBy(line => Math.Abs(line.Area - targetArea));
                }

                System.Text.Json.Nodes.JsonObject GetPline(Flux.Pline p)
                {
                    var jPline = new System.Text.Json.Nodes.JsonObject();
                    if (!p.IsClosed)
                    {
                        jPline["start"] = GetPoint(p.Segs.First().A);
                    }
                    var jSegs = new System.Text.Json.Nodes.JsonArray();
                    Flux.Point2? last = null;
                    foreach (var seg in p.Segs)
                    {
                        var c = new Flux.Point2(DoubleExtensions.Round(seg.B.X, 3), DoubleExtensions.Round(seg.B.Y, 3));
                        if (last != c)
                        {
                            last = c;
                            if (seg.IsCurved)
                            {
                                if (seg.AngularSpan > 180)
                                {
                                    AddArc(seg.GetPointAt(0.5), ref jSegs, seg);
                                }
                                AddArc(seg.B, ref jSegs, seg);
                            }
                            else
                            {
                                AddLine(seg.B, ref jSegs);
                            }
                        }
                    }
                    jPline["segments"] = jSegs;
                    return jPline;

                    void AddArc(Flux.Point2 pt, ref System.Text.Json.Nodes.JsonArray a, Flux.Segment seg)
                    {
                        AddSegment("ARC", pt, seg.Radius, seg.IsCCW, ref a);
                    }
                    void AddLine(Flux.Point2 pt, ref System.Text.Json.Nodes.JsonArray a)
                    {
                        AddSegment("LINE", pt, null, null, ref a);
                    }
                    void AddSegment(string type, Flux.Point2 pt, double? radius, bool? isCCW, ref System.Text.Json.Nodes.JsonArray a)
                    {
                        var segp = GetPoint(pt);
                        segp["type"] = type;
                        if (radius != null)
                        {
                            segp["r"] = radius;
                        }
                        if (isCCW != null)
                        {
                            segp["cw"] = !isCCW;
                        }
                        a.Add(segp);

                    }
                    System.Text.Json.Nodes.JsonObject GetPoint(Flux.Point2 pt)
                    {
                        return new System.Text.Json.Nodes.JsonObject()
                        {
                            ["x"] = DoubleExtensions.Round(pt.X, 3),
                            ["y"] = DoubleExtensions.Round(pt.Y, 3),
                        };
                    }
                }
            }

        }

        #endregion

        #region Private Funcs

        private Flux.Part Load()
        {
            if (!GeometryFile.IsFile())
            {
                Error(FBoost.E.FileMissing, GeometryFile);
                return null;
            }
            Dictionary<string, Mesh3> upperMeshes = null;
            if (!MeshesFile.IsBlank())
            {
                if (!MeshesFile.IsFile())
                {
                    Error(FBoost.E.FileMissing, MeshesFile);
                    return null;
                }
                var thickness = GetThicknessFromGeo(GeometryFile);
                upperMeshes = FBoost.LoadBoostMeshes(MeshesFile, thickness);
            }
            Flux.Part part;
            try
            {
                part = FX.LoadPart(GeometryFile, Flux.Part.EFXLoadFlags.All, new Dictionary<string, object>() { ["boostFormMeshes"] = upperMeshes });
            }
            catch
            {
                Error(FBoost.E.CantLoadPart, GeometryFile);
                return null;
            }

            if (part == null)
            {
                Error(FBoost.E.CantLoadPart, GeometryFile);
                return null;
            }
            if (!MeshesFile.IsBlank())
            {
                if (part.Dwg?.FormInfos == null)
                {
                    part.BoostMeshes = upperMeshes?.Values.ToArray();
                }
            }
            return part;
        }

        private double GetThicknessFromGeo(string geoPath)
        {
            if (string.IsNullOrEmpty(geoPath) || !File.Exists(geoPath))
            {
                return 0;
            }
            string[] all_lines = File.ReadAllLines(geoPath);
            int expline = Array.IndexOf(all_lines, "#~11");
            if (expline == -1 || expline + 7 >= all_lines.Length)
            {
                return 0;
            }
            return all_lines[expline + 7].ToDouble();
        }


        private Flux.Part SetDataAndCalculate(Flux.Part part)
        {
            if (part == null)
            {
                return null;
            }


            if (DlcNumber > -1)
            {
                part.Info.ProgNo = DlcNumber;
            }
            if (!DwgNumber.IsBlank())
            {
                part.Info.Dict["DwgNumber"] = DwgNumber;
            }

            if (!Name.IsBlank())
            {
                part.Info.Name = Name;
                var p = Path.GetDirectoryName(part.Info.FileName);
                var e = Path.GetExtension(part.Info.FileName);
                part.Info.FileName = Path.Combine(p, Name + e);
            }

            if (!NCReleasePath.IsBlank())
            {
                part.Info.Dict["NCReleasePath"] = NCReleasePath;
            }
            if (!Comment.IsBlank())
            {
                part.Info.Comments = Comment;
            }
            if (!Author.IsBlank())
            {
                part.Info.Dict["Author"] = Author;
            }
            if (!Customer.IsBlank())
            {
                part.Info.Dict["Customer"] = Customer;
            }
            part.Info.Dict["Surface"] = $"{PartSurface}";
            part.Info.Dict["Film"] = $"{PartFilm}";
            part.Info.Dict["Treatment"] = $"{PartTreatment}";


            Hub.SetUIUnit(FX.DefaultUnit);
            FX.SetLanguage(UILanguage);
            Hub.SetUIUnit(UIUnit);
            part.Info.Unit = SetupPlanUnit;

            if (NeedsRecalculate())
            {
                part = CalculateBendSolution(part);
            }
            return part;

            // Local functions

            bool NeedsRecalculate()
            {
                if (part.BendTech == null)
                {
                    return true;
                }

                if (!Workplace.IsBlank() && part.BendTech.BMachine.Id != Workplace)
                {
                    return true;
                }

                if (!ToolList.IsBlank())
                {
                    if (part.Info.Dict.TryGetValue("BoostToolList", out var prevToollist) && ToolList != prevToollist)
                    {
                        return true;
                    }
                    if (part.Settings.Bend.BendCalc != GetBendCalcFlag(BendDeductionCalculation))
                    {
                        return true;
                    }
                }

                if (!Material.IsBlank() && part.MatlName != Material)
                {
                    return true;
                }
                if (TensilStrength > 0.01 && part.Info.Material.Tensile != TensilStrength)
                {
                    return true;
                }
                if (Density > 0.01 && part.Info.Material.Density != Density)
                {
                    return true;
                }
                if (!BendMaterial.IsBlank() && part.Info.Dict.SafeGet("BendMaterial", string.Empty) != BendMaterial)
                {
                    return true;
                }
                return false;
            }
        }

        private Flux.Part ToolUpForFold(FoldMachine fmc, Flux.Part part)
        {
            var df = Flux.EDoFlags.None;
            part.Flags = part.Flags | GetGAPFlags(GeometryAdapt);
            if (part.Flags.HasFlag(Flux.Part.EFlags.Keep2D))
            {
                df |= Flux.EDoFlags.Keep2d;
            }
            if (part.Flags.HasFlag(Flux.Part.EFlags.Keep3D))
            {
                df |= Flux.EDoFlags.Keep3d;
            }
            if (part.Flags.HasFlag(Flux.Part.EFlags.IgnoreShape))
            {
                df |= Flux.EDoFlags.IgnoreShape;
            }
            var er = part.DoSwitchToFolding(df, fmc);
            if (er != Flux.EResult.Ok)
            {
                
                FBoost.E e = FBoost.E.CantSwitchToBending;
                switch (er)
                {
                    case Flux.EResult.NoLicense:
                        e = FBoost.E.NoLicense; break;
                    case Flux.EResult.NoMcLicense:
                        e = FBoost.E.NoMCLicense; break;
                    case Flux.EResult.PartTooThin:
                        e = FBoost.E.PartTooThin; break;
                    case Flux.EResult.PartTooThick:
                        e = FBoost.E.PartTooThick; break;
                    case Flux.EResult.PartTooSmall:
                        e = FBoost.E.PartTooSmall; break;
                    case Flux.EResult.PartTooBig:
                        e = FBoost.E.PartTooBig; break;
                }
                Error(e, this.GeometryFile);
                return null;
            }
            return part;
        }

        private Flux.Part.EFlags GetGAPFlags(EGapFlags eGap)
        {
            switch (eGap)
            {
                case EGapFlags.KEEP2D: return Flux.Part.EFlags.Keep2D;
                case EGapFlags.KEEP3D: return Flux.Part.EFlags.Keep3D;
                case EGapFlags.APPSETTING: return Flux.Part.EFlags.None;
                default: return Flux.Part.EFlags.IgnoreShape;
            }
        }

        private Sheaf.EBendCalc GetBendCalcFlag(EBendCalc bdc)
        {
            switch (bdc)
            {
                case EBendCalc.Default: return Sheaf.EBendCalc.Default;
                case EBendCalc.KFactor: return Sheaf.EBendCalc.Kfactor;
                default: return Sheaf.EBendCalc.Default;
            }
        }


        private Flux.Part CalculateBendSolution(Flux.Part part)
        {
            if (!Material.IsBlank())
            {
                part.MatlName = Material;
            }
            if (TensilStrength > 0.01)
            {
                part.Info.Dict["TensileStrength"] = TensilStrength.ToS();
                part.Info.Material.Tensile = TensilStrength;
            }
            if (!NCMaterialName.IsBlank())
            {
                part.Info.Dict["NCMaterialName"] = NCMaterialName;
            }
            if (Density > 0.01)
            {
                part.Info.Dict["Density"] = Density.ToS();
                part.Info.Material.Density = Density;
            }
            part.Info.Material.BendAlias = 0;

            if (!BendMaterial.IsBlank())
            {
                part.Info.Dict["BendMaterial"] = BendMaterial;
                var bmat = Flux.Material.Find(BendMaterial, true);
                if (bmat != null && bmat.BendAlias == 0)
                {
                    part.Info.Material.BendAlias = bmat.Id;
                }
            }

            if (part.Model == null)
            {
                var er = part.DoSwitchTo3D();
                if (er != Flux.EResult.Ok)
                {
                    Error(er switch
                    {
                        Flux.EResult.NoPunchesOnTop => FBoost.E.NoPunchesOnTop,
                        _ => FBoost.E.CantSwitchToBending,
                    }, GeometryFile);
                    return null;
                }
            }
            Flux.BendMachine bmc = null;
            FoldMachine fmc = null;
            Flux.MCIndex mcidx = null;
            if (part.BendTech != null && string.IsNullOrEmpty(Workplace)) // All we need is update tools
            {
                bmc = part.BendTech.BMachine;
            }
            else
            {
                mcidx = Flux.MCIndex.Installed.FirstOrDefault(a => a.Matches(Workplace));
                if (mcidx != null)
                {
                    bmc = Flux.BendMachine.Get(mcidx.Id);
                }
            }
            if (bmc == null)
            {
                fmc = FoldMachine.Get(mcidx == null ? Workplace : mcidx.Id);
                if (fmc != null)
                {
                    return ToolUpForFold(fmc, part);
                }
            }

            if (bmc == null)
            {
                Error(FBoost.E.BadWorkplace, Workplace);
                return null;
            }
            part.Settings.Bend.BendCalc = GetBendCalcFlag(BendDeductionCalculation);
            if (Flux.BendTech.Make(part, bmc) != Flux.EResult.Ok)
            {
                Error(FBoost.E.CantSwitchToBending, GeometryFile);
                return null;
            }

            part.Flags = part.Flags | GetGAPFlags(GeometryAdapt);
            part.Info.Dict["BoostToolList"] = ToolList;
            BendTooler.Process(part.BendTech, Flux.EDoFlags.UseOriginalToolRotation);
            return part;
        }

        private void GenerateMessages(Flux.Part part)
        {
            if (part == null)
            {
                return;
            }
            if (part.BendTech != null)
            {
                var bend = part.BendTech;
                foreach (IBSimStage s in bend.Stages)
                {
                    var op = s as Flux.BendOp;
                    for (var i = 0; i < 64; i++)
                    {
                        var m = (EBStatus)(1L << i);
                        if ((s.State & m) != 0)
                        {
                            if (!Enum.TryParse<FBoost.E>(m.ToString(), out var c))
                            {
                                c = FBoost.E.Other;
                            }
                            var p = m switch
                            {
                                EBStatus.InvalidMeasurement => ((object)(op.ACB.RefBend + 1)),
                                EBStatus.ThicknessOutOfRange => (FloatExtensions.ToS((100.0f * op.LinearForce) / op.UsedDie.MaxLoad, 1)),
                                EBStatus.PunchOutOfRange => (FloatExtensions.ToS((100.0f * op.LinearForce) / op.UsedPunch.MaxLoad, 1)),
                                EBStatus.WObjectAlternative => (((100.0d * op.MCLoadFactor).ToS(1))),
                                _ => null,
                            };
                            if ((m & EBStatus.MessageLevelMask) != 0)
                            {
                                Message(c, m, default, default, s, true, p);
                            }
                            if ((m & EBStatus.ErrorLevelMask) != 0)
                            {
                                Message(c, m, default, default, s, false, p);
                            }
                        }
                    }
                    for (var i = 0; i < 64; i++)
                    {
                        var m = (EBStatus2)(1L << i);
                        if ((s.State2 & m) != 0)
                        {
                            if (!Enum.TryParse<FBoost.E>(m.ToString(), out var c))
                            {
                                c = FBoost.E.Other;
                            }
                            var p = (object)null;
                            if ((m & EBStatus2.MessageMask) != 0)
                            {
                                Message(c, default, m, default, s, true, p);
                            }
                            if ((m & EBStatus2.ErrorMask) != 0)
                            {
                                Message(c, default, m, default, s, false, p);
                            }
                        }
                    }
                    for (var i = 0; i < 64; i++)
                    {
                        var m = (EBCStatus)(1L << i);
                        if ((s.CState & m) != 0)
                        {
                            if (!Enum.TryParse<FBoost.E>(m.ToString(), out var c))
                            {
                                c = FBoost.E.Other;
                            }
                            var p = m switch
                            {
                                EBCStatus.PartWeightProblem => (((100.0f * (bend.Cell.PartWeight + bend.Cell.Gripper.Weight)) / bend.Cell.Payload).ToS(1)),
                                EBCStatus.CollisionAvoidance => (string.Join(", ", op.ShadowedMeasurements)),
                                _ => null,
                            };
                            if ((m & EBCStatus.ErrorMask) != 0)
                            {
                                Message(c, default, default, m, s, false, p);
                            }
                            if ((m & EBCStatus.MessageMask) != 0)
                            {
                                Message(c, default, default, m, s, true, p);
                            }
                        }

                    }
                }

                if (!part.BendTech.BMachine.IsNCAllowed)
                {
                    Error(FBoost.E.NoMCLicense);
                }

                part.BendTech.BoostErrors?.ForEach(a => Error(a));
            }
            else if (part.FoldTech != null)
            {
                var folding = part.FoldTech;
                foreach (var st in folding.Ops)
                {
                    if (st.IsSkipped)
                    {
                        Warning(FBoost.E.BendSkipped, st.SeqNo + 1);
                        continue;
                    }
                    for (var i = 0; i < 64; i++)
                    {
                        var m = (Flux.EFStatus)(1L << i);
                        if ((st.State & m) != 0)
                        {
                            if (!Enum.TryParse<FBoost.E>(m.ToString(), out var c))
                            {
                                c = FBoost.E.Other;
                            }
                            if ((m & Flux.EFStatus.WarningMask) != 0)
                            {
                                Warning(c, st.SeqNo + 1);
                            }
                            else if ((m & Flux.EFStatus.ErrorMask) != 0) // ignore others
                            {
                                Error(c, st.SeqNo + 1);
                            }
                        }
                    }
                }

                if (!part.FoldTech.FMachine.IsNCAllowed)
                {
                    Error(FBoost.E.NoMCLicense);
                }

                part.FoldTech.BoostErrors?.ForEach(a => Error(a));
            }

        }

        public bool BatchTSO(bool console, IEnumerable<string> bendSolutionPaths, string outfolder)
        {
            if (!Permit.BendTSO)
            {
                Error(FBoost.E.NoLicense);
                return false;
            }

            var language = FX.Env.Language;
            var uiunit = Hub.GetUIUnit();
            try
            {
                FX.SetLanguage(SetupPlanLanguage);
                Hub.SetUIUnit(SetupPlanUnit);
                if (console)
                {
                    LuxPanel.Create(true);
                }

                var parts = new List<Flux.Part>();
                if (!outfolder.IsBlank())
                {
                    Directory.CreateDirectory(outfolder);
                }

                Flux.BendMachine bm = null;
                foreach (var path in bendSolutionPaths)
                {
                    var part = FX.TryLoadPart(path);
                    if (part == null || part.BendTech == null)
                    {
                        Error(FBoost.E.CantLoadPart, path);
                        continue;
                    }
                    var bt = part.BendTech;
                    if (bm == null)
                    {
                        bm = bt.BMachine;
                    }
                    if (bt.BMachine != bm)
                    {
                        Error(FBoost.E.DifferentMachines, path);
                        continue;
                    }
                    if (!bt.ReadyForTSO)
                    {
                        Error(FBoost.E.NotReadyForTSO, path);
                        continue;
                    }
                    if (!outfolder.IsBlank())
                    {
                        bt.Settings.Outputs.BendCodeDestination = outfolder;
                        bt.Settings.Outputs.BendRepDestination = outfolder;
                    }
                    part.Info.BoostLanguage = SetupPlanLanguage;
                    part.Info.BoostUnit = SetupPlanUnit;
                    var tensileString = part.Info.Dict.SafeGet("TensileStrength", string.Empty);
                    var tensile = tensileString.ToFloat();
                    if (tensile > 0f)
                    {
                        part.Info.Material.Tensile = tensile;
                    }
                    var matString = part.Info.Dict.SafeGet("BendMaterial", string.Empty);
                    if (matString != string.Empty)
                    {
                        var bmat = Flux.Material.Find(matString, true);
                        if (bmat != null && bmat.BendAlias == 0)
                        {
                            part.Info.Material.BendAlias = bmat.Id;
                        }
                    }
                    parts.Add(part);

                }
                if (parts.Count == 0)
                {
                    return false;
                }

                var tso = new Flux.TSOBatch
                {
                    Settings = { CopyPartsToInput = false },
                    Filename = Path.Combine(outfolder.IsBlank() ? Directory.GetCurrentDirectory() : outfolder, "boost.tso")
                };
                foreach (var part in parts)
                {
                    tso.AddPart(part);
                }
                tso.Optimize();
                tso.SaveResults(e => { });
            }
            finally
            {
                FX.SetLanguage(language);
                Hub.SetUIUnit(uiunit);
            }


            return true;
        }

        public bool DoApplyJupiduCorrections(bool console, string file, string jupiduFile, string newfile)
        {
            var language = FX.Env.Language;
            var uiunit = Hub.GetUIUnit();
            try
            {
                FX.SetLanguage(SetupPlanLanguage);
                Hub.SetUIUnit(SetupPlanUnit);
                if (!jupiduFile.IsFile())
                {
                    Error(FBoost.E.FileMissing);
                    return false;
                }
                if (newfile.IsBlank())
                {
                    Error(FBoost.E.FileMissing);
                    return false;
                }
                BA.DeleteFile(newfile);
                FBoost.E? result = FBoost.UpdateJupidu(file, jupiduFile, newfile, console);
                switch (result)
                {
                    case FBoost.E.Jupidu_AmbiguousPosition:
                        Error(result.Value, file); break;
                    case null: return true;
                    default:
                        Error(result.Value); break;
                }
            }
            catch
            {
                Error(FBoost.E.Other);
            }
            finally
            {
                FX.SetLanguage(language);
                Hub.SetUIUnit(uiunit);

            }
            return false;
        }

        private List<OutputFile> GetOutputFilesFromProgOutputs(IEnumerable<ProgOutput> progOutputs)
        {
            var files = new List<OutputFile>();
            progOutputs.ForEach(s => files.Add(GetOutputFileFromProgOutput(s)));
            return files;
        }

        private OutputFile GetOutputFileFromProgOutput(ProgOutput progOutput)
        {
            switch (progOutput.Kind)
            {
                case ProgOutput.EKind.LD:
                case ProgOutput.EKind.HD:
                case ProgOutput.EKind.Zip:
                case ProgOutput.EKind.KB24:
                case ProgOutput.EKind.KB40:
                    return new OutputFile(progOutput.OutputFile, EOutputKind.NC);
                case ProgOutput.EKind.HTML:
                    return new OutputFile(progOutput.OutputFile, EOutputKind.Report);
                case ProgOutput.EKind.SavedFX:
                    return new OutputFile(progOutput.OutputFile, EOutputKind.FX);
                case ProgOutput.EKind.SavedOut:
                    return new OutputFile(progOutput.OutputFile, EOutputKind.OUT);
                default:
                    return null;
            }
        }
        private void Error(FBoost.E e, params object[] args)
        {
            Messages.Add(new Msg() { E = e, Args = args, Error = true });
        }

        private void Message(FBoost.E code, EBStatus eb, EBStatus2 eb2, EBCStatus ec, IBSimStage stage, bool error, object extraArg = null)
        {
            object[] args = [stage];
            if (extraArg != null)
            {
                args = [.. args, extraArg];
            }
            Messages.Add(new Msg()
            {
                E = code,
                EB = eb,
                EB2 = eb2,
                EC = ec,
                Args = args,
                Error = error
            });
        }

        private void Warning(FBoost.E e, params object[] args)
        {
            Messages.Add(new Msg() { E = e, Args = args });
        }

        #endregion
    }

}
