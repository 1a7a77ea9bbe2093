/*
 * The global usings apply to every file in the project. Both records carry plain inputs for bend
 * calculations. Each Q getter builds a new core object from them on every read, so repeated reads
 * never share an instance.
 */
global using System; 
global using System.Collections.Generic; 
global using System.Runtime.CompilerServices; 
global using System.Xml.Linq; 
using System.Collections.Immutable; 
 
namespace Flux.API; 
 
public record Workpiece(Material Material, string MatlName, Guid PartGuid, double Thickness) 
{ 
  public Flux.Workpiece Q => new(Material.Q, MatlName, PartGuid, Thickness); 
} 
 
public record ToolSet(double BendLen, double BendAngle, double PunchR, double PunchA, double DieV, double DieR, 
                          double DieA, double TransA, double TractrixR, EVWidthType VWidthType, bool IsThirdParty) 
{ 
  /// <summary>
  /// The older constructor fills VWidthType with EVWidthType.Base and IsThirdParty with false.
  /// </summary>
  [Obsolete("Use overload with parameters 'VWidthType' and 'IsThirdParty'")] 
  public ToolSet(double BendLen, double BendAngle, double PunchR, double PunchA, double DieV, double DieR,
                 double DieA, double TransA, double TractrixR) : 
                 this(BendLen, BendAngle, PunchR, PunchA, DieV, DieR, DieA, TransA, TractrixR, EVWidthType.Base, false) 
  { 
  } 
  public Flux.ToolSet Q => new(BendLen, BendAngle, PunchR, PunchA, DieV, DieR, DieA, TransA, TractrixR,
                                 VWidthType, IsThirdParty); 
} 
