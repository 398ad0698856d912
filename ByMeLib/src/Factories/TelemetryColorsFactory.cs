/*
 * Hands out pairs of SkiaSharp colors for telemetry chart series according to series type. Energy
 * load-control types always map to one fixed pair. Water, gas, thermostat and energy-measure
 * series instead take the next pair from per-instance sequences, so successive series on one
 * factory differ. The tables are static and only the three counters belong to an instance, so a
 * new factory restarts every sequence.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace ByMeLib.Factories
{
    public class TelemetryColorsFactory
    {
        /// <summary>
        /// Fixed pair per load-control series type, returned on every lookup with no counter
        /// involved.
        /// </summary>
        private static readonly IDictionary<TelemetryConstants.SeriesType, Tuple<SKColor, SKColor>> LoadsControlColorPairs
            = new Dictionary<TelemetryConstants.SeriesType, Tuple<SKColor, SKColor>>
            {
                {
                    TelemetryConstants.SeriesType.EnergyConsumption,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#fa5236"), SKColor.Parse("#c0254f"))
                },
                {
                    TelemetryConstants.SeriesType.EnergyProduction,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#12824f"), SKColor.Parse("#4fbc64"))
                },
                {
                    TelemetryConstants.SeriesType.EnergyIntake,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#0f656a"), SKColor.Parse("#17926c"))
                },
                {
                    TelemetryConstants.SeriesType.EnergyWithdrawal,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#fba125"), SKColor.Parse("#fa5151"))
                },
                {
                    TelemetryConstants.SeriesType.EnergySelfConsumption,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#6b1a5c"), SKColor.Parse("#722dce"))
                },
                {
                    TelemetryConstants.SeriesType.EnergyStorage,
                    new Tuple<SKColor, SKColor>(SKColor.Parse("#3fd0e7"), SKColor.Parse("#227ee8"))
                }
            };
        
        /// <summary>
        /// Read at _waterOrGasColorPairsIndex, the same position used for GasColorPairs.
        /// </summary>
        private static readonly IList<Tuple<SKColor, SKColor>> WaterColorPairs = new List<Tuple<SKColor, SKColor>>
        {
            new Tuple<SKColor, SKColor>(SKColor.Parse("#03A9F4"), SKColor.Parse("#0379CE")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#57D0E0"), SKColor.Parse("#38A1BF")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#4353B3"), SKColor.Parse("#293695")),
        };
        
        /// <summary>
        /// Shared by water and gas requests; rises from 0 to at most 3 and is never reset.
        /// </summary>
        private Int32 _waterOrGasColorPairsIndex;

        private static readonly IList<Tuple<SKColor, SKColor>> GasColorPairs = new List<Tuple<SKColor, SKColor>>
        {
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FFEB3B"), SKColor.Parse("#FFD43B")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FFBE3B"), SKColor.Parse("#FF8C3B")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FF7846"), SKColor.Parse("#FF3C46")),
        };

        /// <summary>
        /// Holds the same three values as GasColorPairs but advances its own counter.
        /// </summary>
        private static readonly IList<Tuple<SKColor, SKColor>> ThermostatColorPairs
            = new List<Tuple<SKColor, SKColor>>
            {
                new Tuple<SKColor, SKColor>(SKColor.Parse("#FFEB3B"), SKColor.Parse("#FFD43B")),
                new Tuple<SKColor, SKColor>(SKColor.Parse("#FFBE3B"), SKColor.Parse("#FF8C3B")),
                new Tuple<SKColor, SKColor>(SKColor.Parse("#FF7846"), SKColor.Parse("#FF3C46")),
            };

        /// <summary>
        /// Rises from 0 to at most 3 and is never reset; at 3, thermostat requests use the general
        /// list.
        /// </summary>
        private Int32 _thermostatColorPairsIndex;

        /// <summary>
        /// General list of 23 pairs, cycled without end; also where water, gas and thermostat
        /// requests go once their own lists are used up.
        /// </summary>
        private static readonly IList<Tuple<SKColor, SKColor>> OtherColorPairs = new List<Tuple<SKColor, SKColor>>
        {
            new Tuple<SKColor, SKColor>(SKColor.Parse("#607D8B"), SKColor.Parse("#60658B")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#B2DFDB"), SKColor.Parse("#9CB3DB")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FF8A80"), SKColor.Parse("#FF4B52")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#EA80FC"), SKColor.Parse("#D159CC")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#8C9EFF"), SKColor.Parse("#6D73DB")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#EF9A9A"), SKColor.Parse("#EF7977")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#9FA8DA"), SKColor.Parse("#7E8DB5")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#DBFFE5"), SKColor.Parse("#8BD1A4")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#CCFF66"), SKColor.Parse("#6EB475")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#82F066"), SKColor.Parse("#28AD64")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#009688"), SKColor.Parse("#007889")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#C6FFA5"), SKColor.Parse("#9BC884")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#CDCD3C"), SKColor.Parse("#708227")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#AEBD8F"), SKColor.Parse("#689D8F")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FF6DA8"), SKColor.Parse("#FF3241")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FA5236"), SKColor.Parse("#C2274E")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#BB3169"), SKColor.Parse("#911B69")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#870085"), SKColor.Parse("#3B0085")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#7316D1"), SKColor.Parse("#251336")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#2750CD"), SKColor.Parse("#112F9A")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#FFE78F"), SKColor.Parse("#B4915F")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#E1FFB0"), SKColor.Parse("#98CDAC")),
            new Tuple<SKColor, SKColor>(SKColor.Parse("#C8DBFF"), SKColor.Parse("#5F90B6")),
        };
        
        /// <summary>
        /// Shared by every path ending in GetOtherCoupleOfColors, so an overflowing water or
        /// thermostat request uses up a pair an energy-measure series would otherwise get.
        /// </summary>
        private Int32 _otherColorPairsIndex;

        /// <summary>
        /// Each call for a counted type changes state, so call it once per series in display order.
        /// On a new factory, WaterHot gets WaterColorPairs[0], then Gas gets GasColorPairs[1]
        /// because the shared counter is already 1.
        /// </summary>
        public Tuple<SKColor, SKColor> GetCoupleOfColorsForType(TelemetryConstants.SeriesType type)
        {
            switch (type)
            {
                case TelemetryConstants.SeriesType.WaterHot:
                case TelemetryConstants.SeriesType.WaterCold:
                    return GetWaterOrGasCoupleOfColors();
                case TelemetryConstants.SeriesType.Gas:
                    return GetWaterOrGasCoupleOfColors(false);
                case TelemetryConstants.SeriesType.EnergyMeasure:
                    return GetOtherCoupleOfColors();
                case TelemetryConstants.SeriesType.Thermostat:
                    return GetThermostatCoupleOfColors();
                // Any other type is looked up in LoadsControlColorPairs; a type missing there
                // makes the dictionary indexer throw KeyNotFoundException.
                default:
                    return LoadsControlColorPairs[type];
            }
        }

        /// <summary>
        /// isWater only picks which list is read. Any mix of three water or gas calls, such as
        /// water, water, gas, uses up the shared counter, and the fourth call returns a general
        /// pair.
        /// </summary>
        private Tuple<SKColor, SKColor> GetWaterOrGasCoupleOfColors(Boolean isWater = true)
        {
            Tuple<SKColor, SKColor> colors;
            // The limit of 3 matches the entry count of both lists, keeping the index in range.
            if (_waterOrGasColorPairsIndex < 3)
            {
                colors = isWater
                    ? WaterColorPairs[_waterOrGasColorPairsIndex]
                    : GasColorPairs[_waterOrGasColorPairsIndex];
                _waterOrGasColorPairsIndex++;
            }
            else
            {
                // The counter is left at 3 here, so every later water or gas call also takes this
                // branch.
                colors = GetOtherCoupleOfColors();
            }

            return colors;
        }

        private Tuple<SKColor, SKColor> GetThermostatCoupleOfColors()
        {
            Tuple<SKColor, SKColor> colors;
            if (_thermostatColorPairsIndex < 3)
            {
                colors = ThermostatColorPairs[_thermostatColorPairsIndex];
                _thermostatColorPairsIndex++;
            }
            else
            {
                colors = GetOtherCoupleOfColors();
            }

            return colors;
        }

        private Tuple<SKColor, SKColor> GetOtherCoupleOfColors()
        {
            var count = OtherColorPairs.Count;
            // The index wraps before the read, not after the increment, so it can rest at 23
            // between calls. After the 23rd pair it is 23; the next call resets it to 0, returns
            // OtherColorPairs[0] and leaves it at 1.
            if (_otherColorPairsIndex >= count)
            {
                _otherColorPairsIndex = 0;
            }

            Tuple<SKColor, SKColor> colors = OtherColorPairs[_otherColorPairsIndex];
            _otherColorPairsIndex++;
            return colors;
        }
    }
}
