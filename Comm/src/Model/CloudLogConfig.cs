/*
 * Cloud log settings: a version number, an on/off switch and a level.
 */
using System;

namespace Comm.Model
{
    public class CloudLogConfig
    {
        public int Version { get; set; }

        public bool EnableCloudLog { get; set; }

        public string CloudSystemLevel { get; set; }
    }
}
