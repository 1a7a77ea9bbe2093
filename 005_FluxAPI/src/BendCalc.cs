/*
 * Forwards bend calculations to an IBendCalc held in Q, passing numbers through unchanged. Inputs
 * given as API records are turned into core objects through their Q properties, and the core
 * staples result is copied into the API BendStaples struct.
 */
using System.Collections.Immutable; 
 
namespace Flux.API; 
 
public class BendCalc 
{       
  private readonly IBendCalc Q; 
 
  internal BendCalc(IBendCalc q) => Q = q; 
 
  public double GetBendRadiusFactor(double thickness, double interiorAngle) =>
                                                         Q.GetBendRadiusFactor(thickness, interiorAngle); 
 
  public BendStaples GetBendStaples(Workpiece workpiece, ToolSet toolSet, EBendKind kind) =>
                                              new(Q.GetBendStaples(workpiece.Q, toolSet.Q, kind)); 
 
  /// <summary>
  /// The minimum and maximum die V values come back through the out parameters.
  /// </summary>
  public void GetDieVRange(double thickness, out int min, out int max) => 
                                                        Q.GetDieVRange(thickness, out min, out max); 
 
  public double SuggestDieWidth(double thickness, double radius, double interiorAngle) =>
                                                         Q.SuggestDieWidth(thickness, radius, interiorAngle); 
  public double SuggestPunchRadius(double thickness) => Q.SuggestPunchRadius(thickness); 
} 
