/*
 * Holds a field-by-field copy of core bend staples, so API callers get a plain value struct.
 */
namespace Flux.API; 
 
/// <summary> 
/// Structure used to contain all internally calculated bend staples. 
/// </summary> 
public struct BendStaples 
{ 
  public float Force; 
  public float Deduction; 
  public float BendStroke; 
  public float SpringbackD; 
  public float ActualRadius; 
  public bool  Custom; 
  public bool  DINFormula; 
 
  /// <summary>
  /// Copies all seven float and bool fields by value, so later changes to the source are not seen
  /// here.
  /// </summary>
  internal BendStaples(Flux.BendStaples staples) 
  { 
    Force         = staples.Force;
    Deduction     = staples.Deduction;
    BendStroke    = staples.BendStroke;
    SpringbackD   = staples.SpringbackD;
    ActualRadius  = staples.ActualRadius;
    Custom        = staples.Custom;
    DINFormula    = staples.DINFormula;
  } 
} 
