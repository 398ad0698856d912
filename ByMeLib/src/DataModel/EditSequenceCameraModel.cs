/*
 * Defines two Realm-persisted classes for a camera sequence. The sequence record holds its item
 * records, a list of integer ids, a plant id and a time value. Each item record carries an id, an
 * order value, an enabled flag and a string key of a sequence.
 */
using Realms;
using System;
using System.Collections.Generic;

namespace ByMeLib.DataModel
{
    [Preserve]
    public class SequenceCameraModel : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public string Key { get; set; }
        [Preserve]
        public IList<SequenceCameraItem> CameraSequence { get; }
        /// <summary>Idsf of the cameras in the sequence, in showing order.</summary>
        [Preserve]
        public IList<int> ListItems { get; } = new List<int>();
        [Preserve]
        public string PlantUid { get; set; }
        [Preserve]
        public int TimeSequence { get; set; }

        [Preserve]
        public SequenceCameraModel()
        {
            // A new GUID string is made on every construction, so each new object gets a distinct
            // primary key unless Key is set again before it is stored.
            Key = Guid.NewGuid().ToString();
        }
    }

    [Preserve]
    public class SequenceCameraItem : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public string Key { get; set; }
        [Preserve]
        public int IdSF { get; set; }
        [Preserve]
        public string KeySequenceCamera { get; set; }
        [Preserve]
        public int OrderView { get; set; }
        [Preserve]
        public bool Enable { get; set; }

        [Preserve]
        public SequenceCameraItem()
        {
            // Gives each new item its own primary key, as the sequence constructor does.
            Key = Guid.NewGuid().ToString();
        }
    }
}
