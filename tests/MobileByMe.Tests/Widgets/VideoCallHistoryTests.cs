using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Comm.SIP;
using Widgets.Common.CommonBehaviour;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class VideoCallHistoryTests
    {
        [Fact]
        public void AFinishedCallIsStoredAndTheHistoryKeepsOnlyTheThirtyNewest()
        {
            var plant = DataManager.Instance.MainPlantUid;
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                foreach (var old in realm.GetCallHistory().ToList()) realm.Remove(old);
                for (int i = 1; i <= 35; i++)
                    realm.Add(new CallHistoryItemModel { Id = "wcore2-" + i, PlantUid = plant, Date = i, Read = true });
            });

            SFVideoentryphoneBehaviour.SaveHistory(new CallPCL { CallId = "wcore2-new", StartDate = 100, IsDirectionIncoming = true, CallStatus = CallStatusPCL.Missed, FromSipId = "sip:door" });

            var history = ByMeRealmProvider.GetRealm().GetCallHistory().ToList();
            Assert.Equal(30, history.Count);
            Assert.Equal("wcore2-new", history[0].Id);
            Assert.True(history[0].Incoming && !history[0].Answered && history[0].Read);
            Assert.Equal(7, history.Min(h => h.Date));
        }
    }
}
