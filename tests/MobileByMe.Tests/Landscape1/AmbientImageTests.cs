using System.IO;
using SkiaSharp;
using Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti;
using Xunit;

namespace MobileByMe.Tests.Landscape1
{
    public class AmbientImageTests
    {
        [Fact]
        public void PictureFromAFileTakesItsSizeAndOneWithoutAFileHasNone()
        {
            var path = Path.Combine(Path.GetTempPath(), $"land1-ambient-{System.Guid.NewGuid():N}.png");
            using (var bitmap = new SKBitmap(40, 90))
            using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (var file = File.Create(path))
            {
                data.SaveTo(file);
            }

            try
            {
                var fromFile = new ImageWidget(null, "room.png", path);
                Assert.Equal(40, fromFile.ImageWidth);
                Assert.Equal(90, fromFile.ImageHeight);

                var fromSource = new ImageWidget(null, "room.png", null);
                Assert.Equal(0, fromSource.ImageWidth);
                Assert.Equal("room.png", fromSource.ImageName);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
