/*
 * Merge codes: an IMergePolicy returns eMergeControl to steer a merge loop, eMergeResult reports
 * outcomes as bits, and FilerStatus lists status codes starting from kOk at zero.
 */
using System;

namespace RaltaRen
{
    public enum eMergeControl
    {
        kContinueMerge,
        kContinueMergeDropObject,
        kContinueMergeDropDatabase,
        kStopMerge
    }

    /// <summary>
    /// Results combine with OR, e.g. kOverrided | kIdModified is 3, while kAllRight is 0 and means
    /// no bits are set.
    /// </summary>
    [Flags()]
    public enum eMergeResult
    {
        kAllRight = 0,
        kOverrided = 1,
        kIdModified = 0x02,
        kFileMissing = 0x04,
        kDumplicatedGroup = 0x10,
        kIllegalData = 0x20,
        kConfilict = 0x40,
        kNotImplemented = 0x80,
        kNotSupportMerge = 0x100,
    }

    public enum FilerStatus
    {
        kOk,
        kNullObjPtr,
        kKeyNotFound,
        kInvalidIndex,
        kWrongObjectType,
        kWrongDatabase,
        kInvalidModVersion,
        kEndOfFile,
        kFileNotFound,
        kOutOfRange,
        kBadCUIXFile,
        kBadCUIFile,
        kCreateCUIXFail,
        kDuplicated,
    }
}
