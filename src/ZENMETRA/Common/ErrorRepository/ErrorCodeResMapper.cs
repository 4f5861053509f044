/*
 * Turns an enum member into a full error code string, caching the pieces per enum type and the
 * result per member. GetProjectErrorCode reads the member's NProjectErrorCodeAttribute. When one
 * exists, it prefixes it with the assembly's NProjectCollectionAttribute and the enum type's
 * NProjectInitialsAttribute, each fetched through its own cached lookup. Every cache is a
 * dictionary guarded by its own ReaderWriterLockSlim, entered in upgradeable mode and raised to
 * write mode only on a miss. GetErrorCodeString inserts the code into a translated text and can
 * wrap it in brackets.
 */
using ZENMETRA.Common.ErrorRepository.Attributes;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ZENMETRA.Common.ErrorRepository
{
    public static class ErrorCodeResMapper
    {
        #region Fields
        /// <summary>
        /// This lock is created without recursion support, so GetCollectionAttr must not be
        /// re-entered on the same thread while it runs.
        /// </summary>
        private static ReaderWriterLockSlim projCollectionLocker = new ReaderWriterLockSlim();
        private static Dictionary<Type, NProjectCollectionAttribute> ProjectCollectionDict = new Dictionary<Type, NProjectCollectionAttribute>();

        // The attributes read under these two locks translate their errors with an error code,
        // which comes back here on the same thread.
        private static ReaderWriterLockSlim projInitialsLocker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private static Dictionary<Type, NProjectInitialsAttribute> ProjectInitialsDict = new Dictionary<Type, NProjectInitialsAttribute>();

        private static ReaderWriterLockSlim projErrorCodeLocker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Caches the finished code per enum member, including an empty string for members without
        /// an error code attribute.
        /// </summary>
        private static Dictionary<Enum, string> ProjectErrorCodeDict = new Dictionary<Enum, string>();
        #endregion Fields

        #region Methods
        /// <summary>
        /// Reads NProjectCollectionAttribute from the assembly that declares the type, so all enums
        /// of one assembly share one collection name. A missing attribute is not cached and is
        /// looked for again on each call.
        /// </summary>
        private static NProjectCollectionAttribute GetCollectionAttr(Type enumType)
        {
            NProjectCollectionAttribute collAttr = null;
            try
            {
                // Only one thread at a time can hold an upgradeable read lock, so these lookups
                // run one thread at a time and two misses cannot both fill the cache.
                projCollectionLocker.EnterUpgradeableReadLock();
                collAttr = ProjectCollectionDict.ContainsKey(enumType) ? ProjectCollectionDict[enumType] : default;
                if (collAttr.NotAssigned())
                {
                    projCollectionLocker.EnterWriteLock();
                    //Cache value
                    collAttr = enumType.Assembly.GetCustomAttributes(typeof(NProjectCollectionAttribute), false).FirstOrDefault() as NProjectCollectionAttribute;
                    if (collAttr.Assigned())
                        ProjectCollectionDict.AddOrUpdate(enumType, collAttr);
                }
                return collAttr;
            }
            finally
            {
                // The write lock is released before the upgradeable lock, in reverse order of
                // entry.
                if (projCollectionLocker.IsWriteLockHeld)
                    projCollectionLocker.ExitWriteLock();
                projCollectionLocker.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Works the same way as GetCollectionAttr, but reads the attribute from the enum type
        /// itself. If constructing that attribute throws during its validation, nothing is cached.
        /// </summary>
        private static NProjectInitialsAttribute GetProjectInitialsAttr(Type enumType)
        {
            NProjectInitialsAttribute projAttr = null;
            try
            {
                projInitialsLocker.EnterUpgradeableReadLock();
                projAttr = ProjectInitialsDict.ContainsKey(enumType) ? ProjectInitialsDict[enumType] : default;
                if (projAttr.NotAssigned())
                {
                    projInitialsLocker.EnterWriteLock();
                    //Cache value
                    projAttr = enumType.GetCustomAttributes(typeof(NProjectInitialsAttribute), false).FirstOrDefault() as NProjectInitialsAttribute;
                    if (projAttr.Assigned())
                        ProjectInitialsDict.AddOrUpdate(enumType, projAttr);
                }
            }
            finally
            {
                if (projInitialsLocker.IsWriteLockHeld)
                    projInitialsLocker.ExitWriteLock();
                projInitialsLocker.ExitUpgradeableReadLock();
            }
            return projAttr;
        }

        /// <summary>
        /// An empty string marks a member without an error code and is cached as well, so only null
        /// signals a cache miss.
        /// </summary>
        private static string GetProjectErrorCode(Enum key)
        {
            string sErrorCode = string.Empty;
            try
            {
                projErrorCodeLocker.EnterUpgradeableReadLock();
                sErrorCode = ProjectErrorCodeDict.ContainsKey(key) ? ProjectErrorCodeDict[key] : default;
                if (sErrorCode == null)
                {
                    projErrorCodeLocker.EnterWriteLock();
                    NProjectErrorCodeAttribute errorCodeAttr = key.GetCustomAttribute<NProjectErrorCodeAttribute>(true);
                    sErrorCode = errorCodeAttr.Assigned() ? errorCodeAttr.ToString() : string.Empty;
                    if (sErrorCode.Assigned())
                    {
                        // The collection and initials lookups take their own locks while this
                        // write lock is held, so the lock order is always code lock first.
                        Type type = key.GetType();
                        NProjectCollectionAttribute collection = GetCollectionAttr(type);
                        NProjectInitialsAttribute projInitialsAttr = GetProjectInitialsAttr(type);
                        // The parts join in the order collection, initials, number; a missing
                        // attribute adds nothing, so a member with only the code attribute gets
                        // the bare number text.
                        sErrorCode = (collection.Assigned() ? collection.ToString().AddSfxIfSrcExists("-") : string.Empty)
                                   + (projInitialsAttr.Assigned() ? projInitialsAttr.ToString().AddSfxIfSrcExists("-") : string.Empty)
                                   + sErrorCode;
                    }

                    ProjectErrorCodeDict.AddOrUpdate(key, sErrorCode);
                }
                return sErrorCode;
            }
            finally
            {
                if (projErrorCodeLocker.IsWriteLockHeld)
                    projErrorCodeLocker.ExitWriteLock();
                projErrorCodeLocker.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// This extension returns an empty string for members that carry no error code attribute.
        /// </summary>
        public static string GetErrorCode(this Enum key)
            => GetProjectErrorCode(key);

        /// <summary>
        /// An empty code skips translation and stays empty. Otherwise the code is inserted into the
        /// translated ResourceEnum.ErrorCode text, and usePfxSfx wraps that result with square
        /// brackets.
        /// </summary>
        public static string GetErrorCodeString(this Enum key, bool usePfxSfx = false)
        {
            string sErrCode = key.GetErrorCode();
            if (sErrCode.Assigned())
            {
                sErrCode = Translator.Translate(ResourceEnum.ErrorCode, true, sErrCode).Value;
                if (usePfxSfx)
                    sErrCode = sErrCode.AddPfxIfSrcExists("[").AddSfxIfSrcExists("]");
            }
            return sErrCode;
        }
        #endregion Methods
    }
}
