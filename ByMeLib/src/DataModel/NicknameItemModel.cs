/*
 * Stores a nickname record in Realm, keyed by its extension, with a role and a display name.
 * FromJson reads the EXT, ROLE and NAME fields of a JSON object into a new instance. It returns
 * null instead of throwing when the text cannot be parsed or a field cannot be read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Realms;
using Realms.Weaving;
using Newtonsoft.Json.Linq;
using ExpressMapper;
using Realms.Schema;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class NicknameItemModel : RealmObject
    {
        // Primary Key
        [PrimaryKey]
        [Preserve]
        public string Ext { get; set; }

        [Preserve]
        public string Role { get; set; }

        [Preserve]
        public string Name { get; set; }

        /// <summary>
        /// Any exception from parsing or from reading a field is caught, so callers must check for
        /// null.
        /// </summary>
        public static NicknameItemModel FromJson(string jsonContent)
        {
            try
            {
                var json = JObject.Parse(jsonContent);

                var jEXT = json["EXT"];
                var jRole = json["ROLE"];

                var jNickname = json["NAME"];

                return new NicknameItemModel
                {
                    Name = jNickname.Value<string>(),
                    Role = jRole.Value<string>(),
                    Ext = jEXT.Value<string>()
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string ToString()
        {
            return $"Nickname(EXT={this.Ext}, ROLE={this.Role}, NAME={this.Name})";
        }

        /// <summary>
        /// Realm needs a public parameterless constructor to create instances. Preserve keeps it
        /// from being removed by the linker.
        /// </summary>
        [Preserve]
        public NicknameItemModel()
        {

        }
    }
}
