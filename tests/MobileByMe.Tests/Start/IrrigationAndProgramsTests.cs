using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ByMeLib.Connections;
using Newtonsoft.Json.Linq;
using Xunit;
using static MobileByMe.Tests.Start.StartedApp;

namespace MobileByMe.Tests.Start
{
    /// <summary>
    /// The irrigation and logic-program pages in the started app, connected to the gateway stand-in
    /// (in this process) with the shipped plant (plant.irrigation.json's Vegetable garden and its
    /// program, plant.energy.json's greenhouse programs and thermometer's set point).
    /// </summary>
    [Collection("Start")]
    public class IrrigationAndProgramsTests : IDisposable
    {
        const int Garden = 821, Program = 822, Weekly = 812, Cycle = 813;
        readonly StartedApp app;
        readonly ConnectedGateway connected;
        readonly System.Collections.Concurrent.ConcurrentQueue<string> requests = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public IrrigationAndProgramsTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            connected = new ConnectedGateway(Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway", "plant.json"), "ag-lago-01", requests.Enqueue);
            connected.Connect("AG+");
            Assert.True(Within(() => ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == "ag-lago-01"), 20000));
            // The categories' functions come after the connection: the irrigation and the programs are stored.
            Assert.True(Within(() =>
            {
                using var realm = global::ByMeLib.Database.ByMeRealmProvider.GetRealm();
                return global::ByMeLib.Database.Queries.GetIrrigations(realm).Any(sf => sf.Idsf == Garden) && global::ByMeLib.Database.Queries.GetMainLps(realm).Any();
            }, 20000));
        }

        public void Dispose()
        {
            app.BackToTheHome();
            connected.Dispose();
        }

        /// <summary>The newest page holding the text, waited for up to 20 s (the store fills in after the connection, later under load).</summary>
        string Shown(string text) => Enumerable.Range(0, 4).Select(_ => app.ShownWith(text)).FirstOrDefault(p => p != null);

        /// <summary>Taps the element of that text once the page shows it.</summary>
        void Tap(string text)
        {
            Assert.NotNull(Shown($"\"{text}\""));
            app.Run("tap " + text);
        }

        string Value(int idsf, string sfetype) => (string)connected.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        /// <summary>The index of the first element printed after the text that matches.</summary>
        static string After(string page, string text, string element) =>
            Regex.Match(page, $@"{Regex.Escape(text)}[\s\S]*?\[(\d+)\] {element}").Groups[1].Value;

        /// <summary>The top bar's right (confirm) button: its last button before the scroll bar.</summary>
        static string Confirm(string page) =>
            Regex.Matches(page.Substring(0, page.IndexOf("TopScrollbar", StringComparison.Ordinal)), @"\[(\d+)\] SvgButton").Last().Groups[1].Value;

        /// <summary>
        /// Personalizza's irrigation setting lists the irrigations; one opens its weekly programming,
        /// a day its starts and outputs: an output's duration and the first start moved on are sent
        /// with the programme, and the day shows them again from the gateway's state.
        /// </summary>
        [Fact]
        public void AWeekDaysProgrammeIsSentAndReadBack()
        {
            Tap("Personalizza");
            Tap("Irrigation title");
            Tap("Vegetable garden");
            Assert.NotNull(Shown("ProgrammingGauge Title: \"Sat\""));
            Tap("Sat");
            var day = Shown("Label Text: \"00:50\"");
            Assert.NotNull(day);

            app.Run("tap " + After(day, "Label Text: \"00:50\"", "CircularButton"));
            Tap("Irrigation output 2");
            var duration = Shown("Label Text: \"10 ");
            Assert.NotNull(duration);
            app.Run("tap " + After(duration, "Label Text: \"10 ", "CircularButton"));
            app.Run("tap " + After(duration, "CloseButton", "AcceptButton"));
            var outputs = Shown("IrrigationOutputsConfig] IrrigationOutputsConfig");
            app.Run("tap " + Confirm(outputs));
            day = Shown("Label Text: \"00:55\"");
            Assert.NotNull(day);
            app.Run("tap " + After(day, "Label Text: \"07:00\"", "CircularButton"));
            app.Run("tap " + After(day, "CloseButton", "AcceptButton"));
            var week = Shown("IrrigationProgramming] IrrigationProgramming");
            app.Run("tap " + Confirm(week));

            Assert.True(Within(() => Value(Garden, "SFE_State_ProgramSettings")?.Contains("07:05") == true));
            var sent = JObject.Parse(Value(Garden, "SFE_State_ProgramSettings"));
            Assert.Equal(new[] { 20, 15, 15, 5 }, sent["OutputsActivationPeriod"].Select(p => (int)p));
            Assert.Equal("07:05", (string)sent["ChronoProgram"].First(d => (string)d["day"] == "sat")["Start1"]["Time"]);
            Assert.Equal("07:00", (string)sent["ChronoProgram"].First(d => (string)d["day"] == "fri")["Start1"]["Time"]);

            Tap("Vegetable garden");
            Assert.NotNull(Shown("IrrigationProgramming] IrrigationProgramming"));
            Tap("Sat");
            day = Shown("Label Text: \"07:05\"");
            Assert.NotNull(day);
            Assert.Contains("Label Text: \"00:55\"", day);
        }

        /// <summary>
        /// Gestisci's irrigation opens its details: start waters the first zone, skip goes on to
        /// the next, and pausing its program leaves start and skip disabled.
        /// </summary>
        [Fact]
        public void TheDetailsStartSkipAndPauseTheWatering()
        {
            Tap("Gestisci");
            Tap("Irrigation title");
            Tap("Vegetable garden");
            Assert.NotNull(Shown("Title: \"Skip zone title\" (disabled)"));

            Tap("Immediate start title");
            Assert.NotNull(Shown("Label Text: \"1 Of 4\""));
            Tap("Skip zone title");
            Assert.NotNull(Shown("Label Text: \"2 Of 4\""));
            Assert.Equal("2", Value(Garden, "SFE_State_ActiveZone"));

            Tap("Audio pause title");
            Assert.True(Within(() => Value(Program, "SFE_State_Program") == "Stopped"));
            Assert.NotNull(Shown("Title: \"Immediate stop title\" (disabled)"));
            Tap("Skip zone title");
            Assert.Equal("2", Value(Garden, "SFE_State_ActiveZone"));
        }

        /// <summary>
        /// A main logic program's details list its programs: the weekly one opens its week, a day
        /// its editor, where an interval touched on the gauge and set on is sent with the week;
        /// the cyclical one opens its picker, whose on time moved on is sent and shown when it opens again.
        /// </summary>
        [Fact]
        public void AWeeklyAndACyclicalProgramAreEditedAndSent()
        {
            Tap("Gestisci");
            Tap("Logic program title");
            Tap("Greenhouse program");
            Assert.NotNull(Shown("LogicProgramDetails] LogicProgramDetails"));
            Tap("Greenhouse weekly");
            Assert.NotNull(Shown("ProgrammingGauge Title: \"Wed\""));
            Tap("Wed");
            var day = Shown("EditDailyLpProgramming] EditDailyLpProgramming");
            Assert.NotNull(day);
            app.Run("touch " + After(day, "EditDailyLpProgramming", "ProgrammingGauge") + " 0.97,0.5");
            Assert.NotNull(Shown("Label Text: \"06:00\""));
            app.Run("tap " + Regex.Match(day, @"\[(\d+)\] CircularButton\s+\[\d+\] Label Text: ""Set on""").Groups[1].Value);
            app.Run("tap " + Confirm(day));
            var week = Shown("LogicProgramProgramming] LogicProgramProgramming");
            app.Run("tap " + Confirm(week));

            Assert.True(Within(() => Value(Weekly, "SFE_State_WeekProgram")?.Contains("06:00") == true));
            var days = JObject.Parse(Value(Weekly, "SFE_State_WeekProgram"))["days"];
            Assert.Equal("06:00", (string)days.First(d => (string)d["day"] == "wednesday")["intervals"][0]["start"]);
            Assert.Equal("07:00", (string)days.First(d => (string)d["day"] == "thursday")["intervals"][0]["start"]);

            Tap("Greenhouse program");
            Tap("Greenhouse cycle");
            var cycle = Shown("CyclicTempPicker] CyclicTempPicker");
            Assert.NotNull(cycle);
            app.Run("tap " + After(cycle, "Label Text: \"10\"", "CircularButton"));
            app.Run("tap " + After(cycle, "CloseButton", "AcceptButton"));
            Assert.True(Within(() => Value(Cycle, "SFE_State_CyclicalProgram") == "{\"start\":\"00:11\",\"end\":\"00:20\"}"));
            Assert.True(Within(() =>
            {
                using var realm = global::ByMeLib.Database.ByMeRealmProvider.GetRealm();
                return global::ByMeLib.Database.Queries.GetLogicPrograms(realm).ToList().Any(lp => lp.Idsf == Cycle && lp.States.Any(s => s.Value.Contains("00:11")));
            }));
            Tap("Greenhouse cycle");
            Assert.Contains("Label Text: \"11\"", Shown("CyclicTempPicker] CyclicTempPicker"));
        }

        /// <summary>A sensor's set point stepped down from 25 to 22.3 (Personalizza > Sensori options) is sent as 22.3.</summary>
        [Fact]
        public void ASensorsSetPointIsSentAsThePickerShowsIt()
        {
            Tap("Personalizza");
            Tap("Sensori options title");
            app.Run("tap " + After(Shown("Living room thermometer"), "Living room thermometer", "CircularButton\n"));
            var page = Shown("SetPointPage] SetPointPage");
            for (var i = 0; i < 27; i++)
                app.Run("tap " + After(page, "ValueSelector", "CircularButton"));
            app.Run("tap " + After(page, "CloseButton", "AcceptButton"));
            Assert.True(Within(() => Value(701, "SFE_State_TemperatureSetpoint") == "22.3"));
        }

        /// <summary>A week confirmed as it was sends nothing to the gateway.</summary>
        [Fact]
        public void AnUnchangedWeekIsNotSent()
        {
            Tap("Gestisci");
            Tap("Logic program title");
            Tap("Greenhouse program");
            Tap("Greenhouse weekly");
            var week = Shown("LogicProgramProgramming] LogicProgramProgramming");
            Assert.NotNull(week);
            app.Run("tap " + Confirm(week));
            Assert.NotNull(Shown("[MainView] MainView"));
            app.Settle();
            Thread.Sleep(500);
            Assert.DoesNotContain(requests, r => r.StartsWith($"sf {Weekly}:"));
        }
    }
}
