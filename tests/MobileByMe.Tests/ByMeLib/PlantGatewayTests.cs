using System;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.ByMeLib
{
    /// <summary>
    /// The main plant's gateways by the models they report: P378 are the video, AG and alarm
    /// gateways, P495 the thermostats.
    /// </summary>
    public class PlantGatewayTests
    {
        [Fact]
        public void P378AndP495AreReadFromTheMainPlantsGatewayModels()
        {
            var plant = $"plant-{Guid.NewGuid():N}";
            var previous = Preferences.Get("PersistentPlantUid", string.Empty);
            Preferences.Set("PersistentPlantUid", plant);
            try
            {
                void Add(string model)
                {
                    using var realm = ByMeRealmProvider.GetRealm();
                    realm.Write(() => realm.Add(new GwxConnectionModel { DeviceUUID = $"{plant}-{model}", PlantUid = plant, Model = model }));
                }

                Add("AG+");
                Add("SELDATIX");
                Assert.True(ByMeLibUtils.IsOnlyP378GwsConnected());
                Assert.False(ByMeLibUtils.IsP495GwsConfigured());

                Add("STW");
                Assert.False(ByMeLibUtils.IsOnlyP378GwsConnected());
                Assert.True(ByMeLibUtils.IsP495GwsConfigured());
            }
            finally
            {
                Preferences.Set("PersistentPlantUid", previous);
            }
        }
    }
}
