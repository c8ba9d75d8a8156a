/*
 * Checks RelayCommand<int> given string arguments, as XAML passes them, and the unit helpers. 25.4
 * mm is one inch, so it is 360 pixels at 360 dpi. MicroMmToMm divides by 1000, and Clamp returns
 * the nearer bound for a value outside 800..10000.
 */
using BaseLibrary.Common;
using Xunit;

namespace PrireMex.Tests
{
    public class BaseLibraryTests
    {
        [Fact]
        public void RelayCommandConvertsXamlStringParameter()
        {
            int received = 0;
            var command = new RelayCommand<int>(o => received = o, o => o != 0);

            command.Execute("-1");

            Assert.Equal(-1, received);
            // CanExecute converts too, so "0" fails the o != 0 test.
            Assert.False(command.CanExecute("0"));
            Assert.True(command.CanExecute(1));
        }

        [Fact]
        public void MillimetresAndPixelsConvertAtDpi()
        {
            Assert.Equal(360.0, 25.4.MmToPixel(360), 6);
            Assert.Equal(25.4, MathExtensions.PixelToMm(360, 360), 6);
            Assert.Equal(152.0, 152000.0.MicroMmToMm(), 6);
            Assert.Equal(800.0, 378.0.Clamp(800, 10000));
            Assert.Equal(10000.0, 20000.0.Clamp(800, 10000));
        }
    }
}
