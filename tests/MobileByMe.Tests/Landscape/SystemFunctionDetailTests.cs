using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using ByMeLib.SFUtils;
using Widgets;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow;
using Widgets.ByMeListWidget.ByMeRowWidget.SensorRow;
using Widgets.Common;
using Widgets.CommonLandscapeView.Sensors;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using Xunit;
using static ByMeLib.Constants;

namespace MobileByMe.Tests.Landscape
{
    /// <summary>
    /// Rules of the system function detail pages: the sensor set point page and the on/off
    /// tile of the light details.
    /// </summary>
    public class SystemFunctionDetailTests
    {
        static SystemFunctionData Sf(string uid, string sfType, string ssType, params (string Type, string Value)[] states)
        {
            var sf = new SystemFunctionData { Uid = uid, Idsf = Math.Abs(uid.GetHashCode()), Sftype = sfType, Sstype = ssType, Name = uid };
            foreach (var (type, value) in states)
                sf.States.Add(new StateSFData { Uid = uid + "-" + type, Sfetype = type, Value = value });
            return sf;
        }

        /// <summary>
        /// A sensor's set point page opens on the sensor's alarm set point, tells whether the
        /// alarm fires above or below it, and lets the value go no higher than the sensor's own
        /// maximum where it reports one.
        /// </summary>
        [Fact]
        public void ASensorsSetPointPageShowsItsSetPointDirectionAndLimit()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var temperature = new SetPointPage(new SensorData(Sf("land2b-sensor", "SF_Sensor", "SS_Sensor_Temperature",
                ("SFE_State_SensorTemperature", "19.5"), ("SFE_State_TemperatureSetpoint", "21.5"),
                ("SFE_State_ThresholdSwitchDirection", "Greater than"), ("SFE_State_UnitOfMeasure", "°C"))));

            var selector = temperature.FindByName<ValueSelector>("ValueSelector");
            Assert.Equal(21.5, selector.Value);
            Assert.Equal(999.9, selector.UpperBound);
            Assert.Equal(AppResources.GreaterThan, temperature.FindByName<Label>("DescriptionLabel").FormattedText.Spans[1].Text);

            var limited = new SetPointPage(new SensorData(Sf("land2b-sensor-max", "SF_Sensor", "SS_Sensor_Generic",
                ("SFE_State_GenericSetpoint", "3"), ("SFE_State_GenericSetpointMax", "120.5"))));
            selector = limited.FindByName<ValueSelector>("ValueSelector");
            Assert.Equal(3, selector.Value);
            Assert.Equal(120.5, selector.UpperBound);
            Assert.Equal(AppResources.LowerThan, limited.FindByName<Label>("DescriptionLabel").FormattedText.Spans[1].Text);
        }

        /// <summary>
        /// A sensor removed from the store leaves the sensors list, which goes on listing the others.
        /// </summary>
        [Fact]
        public void ASensorRemovedFromTheStoreLeavesTheSensorsList()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            // The list's rows hold detached copies, made through the maps the app registers at its start.
            TypeMappingUtils.InitTypeMappings();
            var realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData kept = null, removed = null;
            realm.Write(() =>
            {
                kept = realm.Add(Sf("land2b-sensor-kept", "SF_Sensor", "SS_Sensor_Temperature", ("SFE_State_SensorTemperature", "19.5")));
                removed = realm.Add(Sf("land2b-sensor-removed", "SF_Sensor", "SS_Sensor_Temperature", ("SFE_State_SensorTemperature", "20")));
            });
            int keptId = kept.Idsf, removedId = removed.Idsf;
            // The list lives on the main thread, as in the app, and hears each change there once the write is done.
            SensorsList list = null;
            IEnumerable<SensorsRowModel> rows = null;
            SceneryWizardModelTests.OnMain(() => list = new SensorsList());
            SceneryWizardModelTests.OnMain(() => rows = (IEnumerable<SensorsRowModel>)((ByMeList)list.Content).ItemsSource);
            try
            {
                SceneryWizardModelTests.OnMain(() => Assert.Contains(rows, r => r.SensorData.SfId == removedId));

                SceneryWizardModelTests.OnMain(() => realm.Write(() => realm.Remove(removed)));
                SceneryWizardModelTests.OnMain(() =>
                {
                    Assert.DoesNotContain(rows, r => r.SensorData.SfId == removedId);
                    Assert.Contains(rows, r => r.SensorData.SfId == keptId);
                });
            }
            finally
            {
                SceneryWizardModelTests.OnMain(() => list.Dispose());
                realm.Write(() => { realm.Remove(kept); if (removed.IsValid) realm.Remove(removed); });
            }
        }

        [Fact]
        public void TappingAnOnOffTileShowsTheNewStateAndGivesTheValueToSend()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var tile = IconWidgetConverter.FromISystemFunction(Sf("land2b-light", "SF_Light", "SS_Light_Switch", ("SFE_State_OnOff", "On")));
            Assert.Equal(ItemsState.Active, tile.ActiveStatus);

            Assert.Equal("Off", global::Widgets.Common.Utils.ForceIconUpdateBeforeChangeStatus(tile));
            Assert.Equal(ItemsState.NotActive, tile.ActiveStatus);
            Assert.Equal(IconWidgetState.NotActive, tile.State);

            Assert.Equal("On", global::Widgets.Common.Utils.ForceIconUpdateBeforeChangeStatus(tile));
            Assert.Equal(ItemsState.Active, tile.ActiveStatus);
        }

        [Fact]
        public void AnAlarmPlantsAnomalyStateGivesTheRowsStatusMemoryAndText()
        {
            var lowBattery = new StateSFData { Sfetype = "SFE_State_LowBattery", Value = "Memory" };
            Assert.True(AlarmUtils.IsAnomalyAlarmOrMemory(lowBattery));
            Assert.True(AlarmUtils.IsAnomalyMemory(lowBattery));
            Assert.Equal(AnomalyStatus.LowBattery, AlarmUtils.GetAnomalyStatus(lowBattery));
            Assert.True(lowBattery.Sfetype.IsValidSaiPlantAnomalyState());
            Assert.True("SFE_State_DeviceTamper".IsValidSaiPlantAnomalyState());
            Assert.False("SFE_State_AreaAlarm".IsValidSaiPlantAnomalyState());

            var quiet = new StateSFData { Sfetype = "SFE_State_DeviceTamper", Value = "NoAlarm" };
            Assert.False(AlarmUtils.IsAnomalyAlarmOrMemory(quiet));
            Assert.Equal(AnomalyStatus.NoStatus, AlarmUtils.GetAnomalyStatus(new StateSFData { Sfetype = "SFE_State_AreaAlarm" }));

            Assert.Equal("Tamper keyboard 3", AlarmUtils.GetTextAnomalyStatus("SFE_State_DeviceTamper", "SS_SaiPlant_Keyboard", "3"));
            Assert.Equal("Low battery", AlarmUtils.GetTextAnomalyStatus("SFE_State_LowBattery", "SS_SaiPlant_ControlUnitAnomalies", ""));
        }

        [Fact]
        public void ArmingAnAreaOffersTheEnabledCommandsOrTheModesASeldatix2AreaLists()
        {
            var area = Sf("land2b-area", "SF_Area", "SS_Area", ("SFE_AvailableInsertMode", "[{\"mode\":\"ParB\"},{\"mode\":\"Tot\"}]"));
            area.Commands.Add(new ActionCommand { Uid = "land2b-area-on", Sfetype = "SFE_Cmd_On", Enable = true });
            area.Commands.Add(new ActionCommand { Uid = "land2b-area-int", Sfetype = "SFE_Cmd_Int", Enable = false });
            var areas = new List<SystemFunctionData> { area };

            Assert.Equal(new[] { "On" }, ManageAreasDetail.GetModes(area, areas, false).Select(m => m.Mode));
            Assert.Equal(new[] { "ParB", "Tot" }, ManageAreasDetail.GetModes(area, areas, true).Select(m => m.Mode));
            Assert.Empty(ManageAreasDetail.GetModes(null, areas, true));
        }
    }
}
