/*
 * Keeps the data model schema version as a single unsigned constant.
 */
using System.Diagnostics.CodeAnalysis;

namespace ByMeLib.DataModel
{
    public static class DataModelSchema
    {
        public const ulong MODEL_SCHEMA_VERSION = 56;
    }
}
