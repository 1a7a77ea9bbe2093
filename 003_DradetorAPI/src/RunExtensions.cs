/*
 * Finds the first command with the given ID, or null.
 */
namespace Dradetor.API;

//
// RunExtensions
//
public static class RunExtensions
{
    public static ICmd? Get(this IEnumerable<ICmd> cmds, ECommand cmdid) => cmds.FirstOrDefault(x => x.ID == cmdid);
}
