using System.IO;

namespace Flux.API
{
    partial class GeccoWriter
    {
        /// <summary>
        /// Writes the step sequence of the part (its bend program, then its Jupidu file) to the
        /// part's code file, '@' standing for the code file's name, and returns the text.
        /// </summary>
        public object Generate()
        {
            var fn = mPart.Info.CodeFileName;
            var text = sSeq.Replace('\'', '"').Replace("@", Path.GetFileNameWithoutExtension(fn));
            File.WriteAllText(fn, text);
            return text;
        }
    }
}
