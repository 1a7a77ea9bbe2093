// Stand-in for the CAM engine's licence lock library (Locking.API). No lock server or lock file
// format is known here: every session refuses, so licence checks stay in force.
namespace Locking.API;

public class Product
{
}

public interface ILockSrc
{
}
