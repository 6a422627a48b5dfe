/*
 * Calls two platform helpers directly instead of through page messages. ResizeImage gets JPEGs
 * made in memory, and SkiaSharp decodes its output to read the size. OpenPDF runs against a
 * temporary local-state folder named through an environment variable, and the test captures
 * console output to see which file it launched.
 */
using System;
using System.IO;
using Melvano.XamarinTablet.UWP;
using SkiaSharp;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// 003's public calls that no page message reaches, called as the app's code calls them
    /// </summary>
    public class PlatformServicesTests
    {
        [Fact]
        public void ResizeImageFitsTheImageInsideBothLimitsKeepingItsShape()
        {
            // Each with a box that is short on the side the image is long on
            foreach (var (width, height, maxWidth, maxHeight, fitWidth, fitHeight) in new[] { (2000, 1000, 1000, 400, 800, 400), (1000, 2000, 400, 1000, 400, 800), (800, 800, 1000, 400, 400, 400) })
            {
                byte[] jpeg;
                using (var bitmap = new SKBitmap(width, height))
                {
                    bitmap.Erase(SKColors.CornflowerBlue);
                    jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
                }
                // The expected sizes come from scaling by the smaller of the two ratios. For
                // 2000x1000 into 1000x400, the ratios are 0.5 and 0.4, so 0.4 gives 800x400. The
                // 800x800 square shrinks to 400x400 because the height limit is tighter.
                using var codec = SKCodec.Create(new MemoryStream(new BaseAppUtilities().ResizeImage(jpeg, maxWidth, maxHeight).Result));
                Assert.Equal((fitWidth, fitHeight), (codec.Info.Width, codec.Info.Height));
            }
        }

        [Fact]
        public void OpenPdfOpensTheDocumentInThisUsersLocalState()
        {
            string localState = Directory.CreateTempSubdirectory("melvano-pdf-").FullName;
            string pdf = localState + "/Profiles/PPRO_9/Attachments/PropertyJob/67/251.pdf";
            Directory.CreateDirectory(Path.GetDirectoryName(pdf));
            File.WriteAllText(pdf, "%PDF-1.4");
            var output = Console.Out;
            var printed = new StringWriter();
            // The environment variable and the console writer are process-wide, so the finally
            // block restores both even when an assertion fails.
            Environment.SetEnvironmentVariable("MELVANO_LOCALSTATE", localState);
            Console.SetOut(printed);
            try
            {
                Assert.True(new BaseAppIntegration().OpenPDF().Result);
                Assert.Equal("launch: " + pdf, printed.ToString().Trim());
            }
            finally
            {
                Console.SetOut(output);
                Environment.SetEnvironmentVariable("MELVANO_LOCALSTATE", null);
            }
        }
    }
}
