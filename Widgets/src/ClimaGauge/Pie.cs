/*
 * Holds an ordered list of slices and hands both its initial filling and each later addition to a
 * replaceable add strategy. Enumeration, text form and equality all read that one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Widgets.ClimaGauge.AddSliceStrategy;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;

namespace Widgets.ClimaGauge
{
    public class Pie : IEnumerable<Slice> , ICloneable
    {
        private IAddSliceStrategy _addSliceStrategy;

        public List<Slice> Slices
        {
            get;
            set;
        }

        public IAddSliceStrategy AddSliceStrategy
        {
            get => _addSliceStrategy;
            set
            {
                _addSliceStrategy = value;
                // Switching a day pie to the clima strategy empties its slices when any of them is
                // a background slice.
                if (value is ClimaSliceAddStrategy)
                {
                    if (this is DayPie dpie)
                    {
                        if (dpie.Slices.Find( x => x.IsBackground) != null)
                            dpie.Slices.Clear();
                    }
                }
            }
        }

        protected Pie()
        {
            // No strategy has been assigned yet at this point, so a pie built this way starts with
            // an empty list.
            Slices = this.AddSliceStrategy?.InitPie() ?? new List<Slice>();
        }
        
        public Pie(IAddSliceStrategy addSliceStrategy)
        {
            AddSliceStrategy = addSliceStrategy;
            Slices = addSliceStrategy.InitPie();
        }

        /// <summary>
        /// A strategy must be set first; it decides where and how the slice enters the list.
        /// </summary>
        public void Add(Slice slice) => AddSliceStrategy.Add(slice, Slices);

        public IEnumerator<Slice> GetEnumerator()
        {
            return Slices.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var strings = Slices.Select(s => s.ToString());
            return string.Join(",", strings);
        }

        /// <summary>
        /// Returns a new list holding the same slice objects, not a Pie.
        /// </summary>
        public object Clone() => this.ToList();

        /// <summary>
        /// Two pies are equal when their slices give the same comma-joined text in the same order,
        /// whatever their strategy or subtype.
        /// </summary>
        public override bool Equals(object obj)
        {
            var equals = false;
            var objPie = obj as Pie;
            if (objPie != null)
            {
                var s1 = objPie.ToString();
                var s2 = this.ToString();
                equals = s1 == s2;
            }

            return equals;
        }

        public override int GetHashCode()
        {
            return Slices.GetHashCode();
        }
    }
}
