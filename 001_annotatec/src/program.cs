/*
 * Converts an input file through a registered COM converter using two description files from a
 * given directory, then appends the image file the converter leaves beside the output and deletes
 * it. A negative exit code means setup failed; otherwise it is the converter's own error code.
 */
using System;

namespace annotate_c
{
    class Program
    {
        /// <summary>
        /// Runs the entry thread in a single-threaded apartment for the COM object.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Fewer than three arguments throws before anything runs.
            string inputFile = args[0];
            string outputFile = args[1];
            string descriptionDirectory = args[2];

            Type cxfToDatType = Type.GetTypeFromProgID("CXFToDAT.TCybCXF_DAT");
            object cxfToDat = cxfToDatType == null ? null : Activator.CreateInstance(cxfToDatType);

            if (cxfToDatType == null || cxfToDat == null)
            {
                return -1;
            }

            string dbdescr = System.IO.Path.Combine(descriptionDirectory, "dbdescr.dnC");
            string dbnames = System.IO.Path.Combine(descriptionDirectory, "dbnames.dnC");

            if (!System.IO.File.Exists(dbdescr) || !System.IO.File.Exists(dbnames))
            {
                return -2;
            }

            int errorCode = 0;
            string message = "";

            var dat = (CXFToDAT.TCybCXF_DAT)cxfToDat;
            dat.Cyb_CXFToDAT(inputFile, outputFile, dbdescr, dbnames, ref errorCode, ref message);

            // For example, out.dat pairs with out.img.
            string img = System.IO.Path.ChangeExtension(outputFile, ".img");
            if (errorCode == 0 && System.IO.File.Exists(img))
            {
                // OpenWrite keeps the existing bytes, so seeking to the end appends the image
                // after the converted data.
                var file = System.IO.File.OpenWrite(outputFile);
                var writer = new System.IO.BinaryWriter(file);

                writer.Seek(0, System.IO.SeekOrigin.End);
                writer.Write(System.IO.File.ReadAllBytes(img));
                writer.Close();

                System.IO.File.Delete(img);
            }

            return errorCode;
        }
    }
}
