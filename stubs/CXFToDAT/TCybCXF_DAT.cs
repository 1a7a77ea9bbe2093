// Stand-in for the COM converter CXFToDAT.TCybCXF_DAT (outside code, registered on Windows
// under this ProgID). It is the interop type that annotate-c casts to; nothing registers it
// here, so Type.GetTypeFromProgID finds no converter and annotate-c returns -1.
namespace CXFToDAT
{
    public interface TCybCXF_DAT
    {
        void Cyb_CXFToDAT(string input, string output, string dbdescr, string dbnames, ref int errorCode, ref string message);
    }
}
