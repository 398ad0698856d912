/*
 * Argument items for scene modification and registration. Constructors start every list empty
 * rather than null, and Idsf defaults to zero.
 */
using Comm.IPConnector.ParamsItem;
using System;
using System.Collections.Generic;

namespace Comm.IPConnector.RequestArgs
{
    public class ModifySceneArgs : ArgItem
    {
        public int Idsf { get; set; }
        public string Name { get; set; }
        public string Lang { get; set; }
        /// <summary>
        /// Nullable, so the ambient can be left absent as null, unlike Idsf, which is zero when
        /// unset.
        /// </summary>
        public Nullable<int> Idambient { get; set; }
        public List<int> Sflist { get; set; }
        public List<ActivatorArgs> Activatorlist { get; set; }

        public ModifySceneArgs()
        {
            Sflist = new List<int>();
            Activatorlist = new List<ActivatorArgs>();
        }
    }

    public class RegisterArgs : ArgItem
    {
        public int Idsf { get; set; }
        public List<string> Sfetype { get; set; }

        public RegisterArgs()
        {
            Sfetype = new List<string>();
        }
    }
}
