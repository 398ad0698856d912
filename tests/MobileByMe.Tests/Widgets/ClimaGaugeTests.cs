using ClimaGauge;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class ClimaGaugeTests
    {
        [Fact]
        public void SliceTimesFormatAsHoursAndMinutesRoundingUpToTheHour()
        {
            var slice = new SliceInTime(7.5f, 23.999f);
            Assert.Equal("07:30", slice.GetFormattedStartTime());
            Assert.Equal("24:00", slice.GetFormattedEndTime());
        }

        [Fact]
        public void SlicesContainAndTouchOnlyOverlappingTimes()
        {
            var morning = new SliceInTime(6, 9);
            Assert.True(morning.Contains(new SliceInTime(7, 8)));
            Assert.False(morning.Contains(new SliceInTime(8, 10)));
            Assert.True(morning.IsContiguos(new SliceInTime(9, 12)));
            Assert.False(morning.IsContiguos(new SliceInTime(9.5f, 12)));
        }
    }
}
