using System; 
using System.Linq;
 
namespace Flux.API; 
 
/// <summary> 
/// The core of initialization. Essentially it just invokes the start-up methods of the underlying initializer.
/// </summary> 
[Obsolete("B23Init is obsolete. Use the new initialization TouchpointInit instead.")]
public class B23Init 
{ 
  /// <summary>
  /// Same wrapped initializer type as TouchpointInit, so both facades drive identical start-up
  /// behaviour.
  /// </summary>
  internal readonly Flux.TouchpointInit Q; 

  public B23Init() => Q = new Flux.TouchpointInit();

  protected internal B23Init(Flux.TouchpointInit q) => Q = q;

  /// <summary>
  /// Null maps to null rather than to an empty wrapper.
  /// </summary>
  internal static B23Init? Wrap(Flux.TouchpointInit? q) => q is null ? null : new B23Init(q);

  public override string ToString() => Q.ToString();

  public override int GetHashCode() => Q.GetHashCode();

  /// <summary>
  /// Equal only to another B23Init over an equal initializer, never to a TouchpointInit sharing it.
  /// </summary>
  public override bool Equals(object? obj) => obj is B23Init a && a.Q.Equals(Q);
 
  /// <summary> 
  /// Inventory is a list of 'BToolList' objects. 
  /// </summary> 
  public System.Collections.Immutable.ImmutableArray<BToolList> Inventory => 
                                                    Q.Inventory.Select(BToolList.Wrap).ToIArray(); 
 
  public void Exec() => Q.Exec(); 
 
  public int InitializeMachine(string? xmlFile = null, string? testDir = null) => 
                                                                       Q.InitializeMachine(xmlFile, testDir); 
 
  /// <summary>
  /// Wraps the returned initializer in a new B23Init, so chained calls stay on this type.
  /// </summary>
  public B23Init InitializeTools(string? jsonFile = null) => Wrap(Q.InitializeTools(jsonFile)); 
} 
