using System.IO;

namespace Flux.API;

/// <summary>
/// Public wrapper over an engine part: its header info, flat drawing, 3D model and the bending
/// techs made for it.
/// </summary>
public class Part
{
   internal readonly Flux.Part Q;

   protected internal Part (Flux.Part q) => Q = q;
   internal static Part Wrap (Flux.Part q) => q != null ? new Part (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Part a && a.Q.Equals (Q);

   /// <summary>
   /// Numbered as the engine's part flags, so the values cast across unchanged.
   /// </summary>
   [Flags]
   public enum EFlags
   {
      None = 0,
      Keep2D = 1,
      Keep3D = 2,
      IgnoreShape = 4,
      GAPAdjusted = 8,
      NO_MATERIAL = 16,
   }

   public enum ECategory { SheetMetal, Profile, Rubber }

   /// <summary>
   /// Loads a part file; a missing or unreadable file throws APIException with the file set.
   /// </summary>
   public static Part Load (string file)
   {
      if (!file.IsFile())
         throw new APIException (EResult.FileNotFound) { File = file };
      return Wrap (Flux.Part.Load (file)) ?? throw new APIException (EResult.InvalidFile) { File = file };
   }

   public static Part LoadFX (Stream stm)    => Wrap (Flux.Part.LoadFX (stm)) ?? throw new APIException (EResult.InvalidFile);
   public void SaveFX (string file)                             => Q.SaveFX (file, ESaveFX.Default);
   public void SaveFX (string file, ESaveFX flags)              => Q.SaveFX (file, flags);
   public void SaveFX (Stream stm, ESaveFX flags = ESaveFX.Default) => Q.SaveFX (stm, flags);

   public PartInfo  Info      => PartInfo.Wrap (Q.Info);
   /// <summary>
   /// Null when the part has no flat drawing, or no 3D model.
   /// </summary>
   public Drawing2  Dwg       => Drawing2.Wrap (Q.Dwg);
   public Model3    Model     => Model3.Wrap (Q.Model);
   public BendTech  BendTech  => BendTech.Wrap (Q.BendTech);
   public FoldTech  FoldTech  => FoldTech.Wrap (Q.FoldTech);
   public CutTech   CutTech   => Q.CutTech != null ? IStepCollection.Wrap (Q.CutTech) as CutTech : null;
   public EFlags    Flags     => (EFlags) Q.Flags;
   public bool      CanExplode => Q.CanExplode;
   public ECategory Category  => (ECategory) Q.Category;

   public void SheetMetalize (bool fThinProfile) => Q.SheetMetalize (fThinProfile);
   public void FoldTo3D ()                        => Q.FoldTo3D();
   public void UnfoldTo2D (bool keepModel)        => Q.UnfoldTo2D (keepModel);
}
