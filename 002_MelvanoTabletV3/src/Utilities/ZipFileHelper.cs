using ICSharpCode.SharpZipLib.Zip;

namespace Melvano.TabletV3.Utilities
{
    public static class ZipFileHelper
    {
        /// <summary>
        /// Extracts every entry of the archive into the output folder, keeping its folders
        /// </summary>
        public static void ExtractB2Zip(string zipFilename, string outputDirectory)
        {
            new FastZip().ExtractZip(zipFilename, outputDirectory, null);
        }
    }
}
