/*
 * Parameter classes attached to requests. Most derive from the empty Params class, so they can sit
 * in a List<Params> or fill a request's typed Params list. ModifyAppContentParams and
 * ModifyAppInfoParams derive from nothing and stand alone. LogParams holds up to ten positional
 * strings, which GetParams collects.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.ParamsItem
{
    public class ChangeStatusParams : Params
    {
        public bool Requiredresp { get; set; }
    }

    public class CreateAppParams : Params
    {
        public bool RequiredResp { get; set; }
    }

    public class DiscoveryParamsByAlarm : Params
    {
        public string Accesscode { get; set; }
    }

    public class DoActionByAlarmParams : Params
    {
        public string accesscode { get; set; }
    }

    public class ExpireParams : Params
    {
        public bool Requiredresp { get; set; }
    }

    public class LogParams : Params
    {
        public string P1 { get; set; }
        public string P2 { get; set; }
        public string P3 { get; set; }
        public string P4 { get; set; }
        public string P5 { get; set; }
        public string P6 { get; set; }
        public string P7 { get; set; }
        public string P8 { get; set; }
        public string P9 { get; set; }
        public string P10 { get; set; }

        /// <summary>
        /// Walks P1 to P10 in order and keeps each non-null value, so gaps close up. With P1 "a",
        /// P2 null and P3 "b", the result is ["a", "b"], and "b" lands at index 1. Empty strings
        /// are kept, and all null gives an empty list, never null.
        /// </summary>
        public List<string> GetParams()
        {
            List<string> toRet = new List<string>();
            if (P1 != null)
            {
                toRet.Add(P1);
            }
            if (P2 != null)
            {
                toRet.Add(P2);
            }
            if (P3 != null)
            {
                toRet.Add(P3);
            }
            if (P4 != null)
            {
                toRet.Add(P4);
            }
            if (P5 != null)
            {
                toRet.Add(P5);
            }
            if (P6 != null)
            {
                toRet.Add(P6);
            }
            if (P7 != null)
            {
                toRet.Add(P7);
            }
            if (P8 != null)
            {
                toRet.Add(P8);
            }
            if (P9 != null)
            {
                toRet.Add(P9);
            }
            if (P10 != null)
            {
                toRet.Add(P10);
            }
            return toRet;
        }
    }

    public class ModifyAppContentParams
    {
        public bool RequiredResp { get; set; }
    }

    public class ModifyAppInfoParams
    {
        public bool RequiredResp { get; set; }
    }

    public class Params
    {
    }
}
