using System;
using System.Linq;
 
namespace Flux.API; 
 
/// <summary> 
/// The core of initialization. It essentially just invokes the start-up methods of the underlying initializer.
/// </summary> 
public class TouchpointInit 
{ 
  /// <summary>
  /// Every member forwards to this wrapped initializer; equality, hash and text all come from it,
  /// so two wrappers around the same instance compare equal.
  /// </summary>
  internal readonly Flux.TouchpointInit Q; 

  public TouchpointInit() => Q = new Flux.TouchpointInit();

  protected internal TouchpointInit(Flux.TouchpointInit q) => Q = q;

  /// <summary>
  /// Null maps to null, so callers see no wrapper around a missing initializer.
  /// </summary>
  internal static TouchpointInit? Wrap(Flux.TouchpointInit? q) => q is null ? null : new TouchpointInit(q);

  public override string ToString() => Q.ToString();

  public override int GetHashCode() => Q.GetHashCode();

  public override bool Equals(object? obj) => obj is TouchpointInit a && a.Q.Equals(Q);
 
  /// <summary> 
  /// Inventory is a list of 'BToolList' objects. 
  /// </summary> 
  public System.Collections.Immutable.ImmutableArray<BToolList> Inventory => 
                                                    Q.Inventory.Select(BToolList.Wrap).ToIArray(); 
 
  public void Exec() => Q.Exec(); 
 
  public int InitializeMachine(string? xmlFile = null, string? testDir = null) => 
                                                                       Q.InitializeMachine(xmlFile, testDir); 
 
  /// <summary>
  /// Returns a new wrapper around whatever the initializer returns, not this instance.
  /// </summary>
  public TouchpointInit InitializeTools(string? jsonFile = null) => Wrap(Q.InitializeTools(jsonFile)); 
} 
