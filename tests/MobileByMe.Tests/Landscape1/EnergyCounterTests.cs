using System.Collections.Generic;
using Widgets.CommonLandscapeView.Energy.ViewModels;
using Xunit;

namespace MobileByMe.Tests.Landscape1
{
    public class EnergyCounterTests
    {
        [Fact]
        public void OnlyANewValueIsAnnounced()
        {
            var counter = new Counter();
            var changed = new List<string>();
            counter.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            counter.Value = "12";
            counter.Value = "12";
            counter.Name = "Acqua";
            counter.Value = "13";

            Assert.Equal(new[] { "Value", "Value" }, changed);
            Assert.Equal("13", counter.Value);
        }
    }
}
