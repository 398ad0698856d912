/*
 * Realm-stored record keyed by an integer Id, holding one double value.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class EnergyData : RealmObject
    {
        [PrimaryKey]
        public int Id { get; set; }

        public double ValoreMaxProduzione { get; set; }

        public EnergyData() { }

        /// <summary>
        /// Sets only the value; Id keeps its default of 0.
        /// </summary>
        public EnergyData(double valoreMaxProduzione)
        {
            ValoreMaxProduzione = valoreMaxProduzione;
        }
    }
}
