using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.Energy.ViewModels;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class PulseCounterEditTests
    {
        [Fact]
        public void EditingACounterOffersTheAcceptButtonAndClearingItWithdrawsIt()
        {
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                var sf = new SystemFunctionData { Uid = "land1-counter", Idsf = 9701, Sftype = "SF_Energy", Sstype = "SS_Energy_MeasureCounter", Name = "Acqua" };
                sf.States.Add(new StateSFData { Uid = "land1-counter-partial", Idsf = 9701, Sfetype = "SFE_State_PartialCounter", Value = "40" });
                sf.States.Add(new StateSFData { Uid = "land1-counter-other", Idsf = 9701, Sfetype = "SFE_State_Power", Value = "3" });
                realm.Add(sf);
            });

            var vm = new ModificaContaimpulsiViewModel();
            var counter = Assert.Single(vm.Counters.Where(c => c.Idsf == 9701));
            Assert.Equal("Acqua", counter.Name);
            Assert.Equal("40", counter.Value);

            counter.Value = "55";
            Assert.Equal("10011", vm.TopBarVisibilityMask);

            counter.Value = "";
            Assert.Equal("10010", vm.TopBarVisibilityMask);
            vm.Dispose();
        }
    }
}
