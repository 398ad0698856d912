using System;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Realms;
using Xunit;

namespace MobileByMe.Tests.ByMeLib
{
    /// <summary>
    /// The query filters ByMeLib builds by joining predicates, run against the object store.
    /// </summary>
    public class PredicateQueryTests : IDisposable
    {
        private readonly RealmConfiguration _config = new RealmConfiguration($"predicates-{Guid.NewGuid():N}.db");
        private readonly Realm _realm;

        public PredicateQueryTests()
        {
            _realm = Realm.GetInstance(_config);
            _realm.Write(() =>
            {
                foreach (var sfeType in new[] { "SFE_State_Temperature", "SFE_State_Alarm", "SFE_Cmd_OnOff" })
                    _realm.Add(new StateSFData { Uid = "gw-1-" + sfeType, Idsf = 1, Sfetype = sfeType, Value = "0" });
            });
        }

        public void Dispose()
        {
            _realm.Dispose();
            Realm.DeleteRealm(_config);
        }

        [Fact]
        public void OrJoinedPredicateSelectsEitherStateFromTheStore()
        {
            Expression<Func<StateSFData, bool>> alarm = s => s.Sfetype == "SFE_State_Alarm";

            var found = _realm.All<StateSFData>().Where(alarm.Or(s => s.Sfetype == "SFE_Cmd_OnOff")).Select(s => s.Sfetype).ToList();

            Assert.Equal(new[] { "SFE_State_Alarm", "SFE_Cmd_OnOff" }, found);
        }

        [Fact]
        public void AndWithNegatedPredicateExcludesTheNegatedState()
        {
            Expression<Func<StateSFData, bool>> gateway = s => s.Uid.StartsWith("gw-1-");
            Expression<Func<StateSFData, bool>> alarm = s => s.Sfetype == "SFE_State_Alarm";

            var found = _realm.All<StateSFData>().Where(gateway.And(alarm.Not())).Select(s => s.Sfetype).ToList();

            Assert.Equal(new[] { "SFE_State_Temperature", "SFE_Cmd_OnOff" }, found);
        }
    }
}
