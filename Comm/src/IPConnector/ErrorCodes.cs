/*
 * Numeric result codes for IPConnector operations: zero means success, and every other value names
 * one failure category.
 */
namespace Comm.IPConnector
{
    public enum ErrorCodes
    {
        /// <summary>
        /// Every member has an explicit value from 0 to 35 with no gaps; casting an int outside
        /// that range yields an unnamed enum value rather than an error.
        /// </summary>
        NO_ERR = 0,
        ERR_MALFORMED_MESSAGE = 1,
        ERR_PERMISSION_DENIED = 2,
        ERR_INVALID_TARGET = 3,
        ERR_INVALID_SOURCE = 4,
        ERR_INVALID_TOKEN = 5,
        ERR_INVALID_TYPE = 6,
        ERR_MALFORMED_ARGS = 7,
        ERR_UNKNOWN_FUNCTION = 8,
        ERR_UNIMPLEMENTED_FUNCTION = 9,
        ERR_DATA = 10,
        ERR_ELEMENT_VALUE = 11,
        ERR_INVALID_USER = 12,
        ERR_INVALID_CLIENT_TAG = 13,
        ERR_INVALID_MANUFACTURER_TAG = 14,
        ERR_INVALID_COMM_MODE = 15,
        ERR_SESSION = 16,
        ERR_REMOVING_USER = 17,
        ERR_SCENE_NOT_CREATED = 18,
        ERR_SCENE_NOT_DELETED = 19,
        ERR_SCENE_NOT_SAVED = 20,
        ERR_INVALID_PWD = 21,
        ERR_ALREADY_PRESENT = 22,
        ERR_SYSTEM_BLOCK = 23,
        ERR_SESSION_ALREADY_STARTED = 24,
        ERR_MALFORMED_PARAMS = 25,
        ERR_WRITING_DB = 26,
        ERR_READING_DB = 27,
        ERR_GW_NOT_CONFIGURED = 28,
        ERR_SIP_NOT_CREATED = 29,
        ERR_SIP_NOT_REMOVED = 30,
        ERR_LANG_NOT_SUPPORTED = 31,
        ERR_APP_NOT_CREATED = 32,
        ERR_APP_NOT_MODIFIED = 33,
        ERR_SYSTEM_LOADING = 34,
        ERR_INVALID_CONTEXT = 35
    }
}
