/*
 * Declares a COM-imported application class whose ArchiveDrives accessor the runtime forwards to
 * the COM object, and an event provider that turns .NET event subscriptions into COM
 * connection-point advises on the ISCEvents interface. The provider keeps the connection point
 * container it receives at construction. On the first add it finds the connection point for the
 * ISCEvents interface GUID and creates a list of sink helpers. Each add creates a new helper,
 * advises it on that point, stores the handler in the helper's field for that event and appends it
 * to the shared list. Each remove finds the first helper whose field for the same event equals the
 * handler and unadvises it with its cookie; when that helper was the last one, it also releases
 * the point and drops the list, so a later add starts over with a fresh lookup.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValteVan
{
    /// <summary>
    /// Application class
    /// </summary>
    [ComImport]
    [Guid("98C34439-558E-4BDE-AC27-25D53A202E95")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ValteVan.ISCEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class ApplicationClass : ISCApplication, Application, ISCEvents_Event
    {
        /// <summary>
        /// Gets the archive drive collection
        /// </summary>
        /// <param name="ArchiveFilePath">The full path of an archive file</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ISCArchiveDriveCollection get_ArchiveDrives([In] [MarshalAs(UnmanagedType.BStr)] string ArchiveFilePath);
    }

    /// <summary>
    /// Event provider class
    /// </summary>
    internal sealed partial class ISCEvents_EventProvider : ISCEvents_Event, IDisposable
    {
        /// <summary>
        /// Set only by the constructor and never cleared, so Init can look up the connection point
        /// again after the last helper has been removed.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the sink helpers for every event kind in one list, in the order they were added.
        /// It is null before the first add and again after the last remove, which is why each
        /// remove checks for null before reading Count.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection is open. Each add tests it to decide whether to call Init, and
        /// it is set back to null together with the list when the helper count drops from one to
        /// zero.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from the add methods, while the lock is held and only when m_ConnectionPoint
        /// is null. It asks the container for the outgoing interface by GUID and starts a new empty
        /// list.
        /// </summary>
        private void Init()
        {
            // typeof(ISCEvents).GUID yields the interface ID that the container uses to pick the
            // matching connection point, so every event kind ends up on this one point.
            Guid srcGuid = typeof(ISCEvents).GUID;
            // FindConnectionPoint is a COM call. If it throws, the list below is not created and
            // the add that called Init fails before it creates a helper.
            m_ConnectionPointContainer.FindConnectionPoint(ref srcGuid, out m_ConnectionPoint);
            // The list is created here rather than in the constructor because the last remove sets
            // it to null. Creating it together with the connection point keeps the two fields null
            // or non-null together.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every call opens its own connection, even when the same handler is added twice. Two adds
        /// of one handler give two helpers, two cookies and two list entries, so it takes two
        /// removes to detach both.
        /// </summary>
        public void add_DeviceCopyStorageFileComplete(ISCEvents_DeviceCopyStorageFileCompleteEventHandler h)
        {
            // Locking on the instance makes the null test, Init, Advise and the append a single
            // step. Without it, two concurrent first adds could both run Init, and the second
            // would replace the list that holds the first helper.
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                // The helper is the sink object handed to Advise. Only one of its delegate fields
                // is ever set, and that is how a remove tells which event a list entry belongs to.
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                // Advise runs before the helper is stored. If it throws, the list is unchanged.
                // The cookie is the only handle for this connection; remove passes it to Unadvise.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceCopyStorageFileCompleteDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes at most one subscription per call. A handler that was never added, or was
        /// already removed, matches nothing and the call returns without effect, including when no
        /// list exists yet.
        /// </summary>
        public void remove_DeviceCopyStorageFileComplete(ISCEvents_DeviceCopyStorageFileCompleteEventHandler h)
        {
            lock (this)
            {
                // numHelpers is read once, before the loop. The loop stops right after RemoveAt,
                // so this stale count is never used to index the shorter list.
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // The null test skips helpers created for other events, whose field for this
                    // event was never set. Delegate Equals compares target and method, so a new
                    // delegate built from the same method and object still matches.
                    if (helper.m_DeviceCopyStorageFileCompleteDelegate != null && helper.m_DeviceCopyStorageFileCompleteDelegate.Equals(h))
                    {
                        // The entry leaves the list before Unadvise is called, so it is dropped
                        // even if the COM call then fails.
                        m_aEventSinkHelpers.RemoveAt(index);
                        // The cookie saved when this helper was advised identifies exactly this
                        // connection, so other helpers advised on the same point stay connected.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // numHelpers is the count before removal, so 1 means the list is now
                        // empty. Example: one Complete handler and one Error handler give 2, and
                        // removing either leaves the point open; removing the other one afterwards
                        // sees 1 and tears the point down.
                        if (numHelpers == 1)
                        {
                            // ReleaseComObject drops the runtime wrapper's reference to the
                            // connection point. Both fields are then cleared so that the next add
                            // re-enters Init against the stored container.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same registration steps as the other adds and differs only in the helper
        /// field that receives the handler. The connection point and the list are shared with every
        /// other event kind.
        /// </summary>
        public void add_DeviceCopyStorageFileExistingFileFound(ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler h)
        {
            lock (this)
            {
                // This does the lookup on the first add of any event kind, or on the first add
                // after the list was emptied. Later adds reuse the open point.
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceCopyStorageFileExistingFileFoundDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Searches the whole mixed list but compares only the ExistingFileFound field, so
        /// subscriptions to other events stay in place.
        /// </summary>
        public void remove_DeviceCopyStorageFileExistingFileFound(ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler h)
        {
            lock (this)
            {
                // With a null list, numHelpers is zero and the loop body never runs, so a remove
                // before any add never touches m_ConnectionPoint.
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceCopyStorageFileExistingFileFoundDelegate != null && helper.m_DeviceCopyStorageFileExistingFileFoundDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A null handler is not checked. A helper is still advised and appended, and because every
        /// remove skips helpers whose field is null, that entry is never matched by a remove.
        /// </summary>
        public void add_DeviceCopyStorageFileError(ISCEvents_DeviceCopyStorageFileErrorEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceCopyStorageFileErrorDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// The list keeps insertion order and the loop scans from index zero, so when a handler was
        /// added twice the older subscription is removed first.
        /// </summary>
        public void remove_DeviceCopyStorageFileError(ISCEvents_DeviceCopyStorageFileErrorEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceCopyStorageFileErrorDelegate != null && helper.m_DeviceCopyStorageFileErrorDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Progress, Complete and Error for the copy operation are separate events, each with its
        /// own add. Subscribing to all three opens three connections on the one point.
        /// </summary>
        public void add_DeviceCopyStorageFileProgress(ISCEvents_DeviceCopyStorageFileProgressEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceCopyStorageFileProgressDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Example: after adds of Progress handler p, Error handler e and Progress handler p again,
        /// the list is [p, e, p]. Removing p deletes index 0 and leaves [e, p], with the point
        /// still open.
        /// </summary>
        public void remove_DeviceCopyStorageFileProgress(ISCEvents_DeviceCopyStorageFileProgressEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceCopyStorageFileProgressDelegate != null && helper.m_DeviceCopyStorageFileProgressDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Format events use the same connection point as copy events because Init always looks up
        /// ISCEvents, whatever event triggered it.
        /// </summary>
        public void add_DeviceFormatStorageDriveComplete(ISCEvents_DeviceFormatStorageDriveCompleteEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceFormatStorageDriveCompleteDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// When the matching helper is the only entry, this call both unadvises it and releases the
        /// connection point. The provider is then back in its state before the first add, apart
        /// from the stored container.
        /// </summary>
        public void remove_DeviceFormatStorageDriveComplete(ISCEvents_DeviceFormatStorageDriveCompleteEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceFormatStorageDriveCompleteDelegate != null && helper.m_DeviceFormatStorageDriveCompleteDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceFormatStorageDriveError(ISCEvents_DeviceFormatStorageDriveErrorEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                // The out argument writes the cookie straight into the helper's field, so the
                // helper carries the value its remove will pass to Unadvise.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceFormatStorageDriveErrorDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Returns silently when the handler is not found, so the caller gets no sign of whether
        /// anything was detached.
        /// </summary>
        public void remove_DeviceFormatStorageDriveError(ISCEvents_DeviceFormatStorageDriveErrorEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceFormatStorageDriveErrorDelegate != null && helper.m_DeviceFormatStorageDriveErrorDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceFormatStorageDriveProgress(ISCEvents_DeviceFormatStorageDriveProgressEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceFormatStorageDriveProgressDelegate = h;
                // The list entry keeps the helper, and through it the handler, reachable from the
                // provider for as long as the subscription lasts.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceFormatStorageDriveProgress(ISCEvents_DeviceFormatStorageDriveProgressEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceFormatStorageDriveProgressDelegate != null && helper.m_DeviceFormatStorageDriveProgressDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // numHelpers counts helpers of all events, so teardown depends on the
                        // total across event kinds, not on how many Format Progress handlers
                        // remain.
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// If every earlier subscription has been removed, this add triggers a new
        /// FindConnectionPoint, because the last remove released the point.
        /// </summary>
        public void add_DeviceRestoreStorageComplete(ISCEvents_DeviceRestoreStorageCompleteEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceRestoreStorageCompleteDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// A combined multicast handler matches only a delegate with the same invocation list, so
        /// removing one part of a combined delegate finds no helper.
        /// </summary>
        public void remove_DeviceRestoreStorageComplete(ISCEvents_DeviceRestoreStorageCompleteEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceRestoreStorageCompleteDelegate != null && helper.m_DeviceRestoreStorageCompleteDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each add makes one Advise round trip while holding the lock, so other adds and removes
        /// on this provider wait for it.
        /// </summary>
        public void add_DeviceRestoreStorageExistingFileFound(ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceRestoreStorageExistingFileFoundDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// The search is linear in the number of helpers of all kinds and stops at the first
        /// Restore ExistingFileFound helper that equals h.
        /// </summary>
        public void remove_DeviceRestoreStorageExistingFileFound(ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceRestoreStorageExistingFileFoundDelegate != null && helper.m_DeviceRestoreStorageExistingFileFoundDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceRestoreStorageError(ISCEvents_DeviceRestoreStorageErrorEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                // If Init ran in this same call and Advise then throws, the point stays open with
                // an empty list. The next successful add reuses it without another lookup.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceRestoreStorageErrorDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Unadvise and the release below run under the lock, so no add can reuse the point between
        /// the removal and the release.
        /// </summary>
        public void remove_DeviceRestoreStorageError(ISCEvents_DeviceRestoreStorageErrorEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceRestoreStorageErrorDelegate != null && helper.m_DeviceRestoreStorageErrorDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceRestoreStorageProgress(ISCEvents_DeviceRestoreStorageProgressEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceRestoreStorageProgressDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Example: with a single Restore Progress handler subscribed and nothing else, numHelpers
        /// is 1 and index 0 matches. The call unadvises, releases the point and nulls both fields.
        /// </summary>
        public void remove_DeviceRestoreStorageProgress(ISCEvents_DeviceRestoreStorageProgressEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceRestoreStorageProgressDelegate != null && helper.m_DeviceRestoreStorageProgressDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceBackupStorageComplete(ISCEvents_DeviceBackupStorageCompleteEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                // Only the Backup Complete field is set, so this helper can be matched by no
                // remove except the Backup Complete one.
                helper.m_DeviceBackupStorageCompleteDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceBackupStorageComplete(ISCEvents_DeviceBackupStorageCompleteEventHandler h)
        {
            lock (this)
            {
                // The ternary covers the state after the last remove, when the list field is null
                // but the provider is still in use.
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceBackupStorageCompleteDelegate != null && helper.m_DeviceBackupStorageCompleteDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribing one method to both Backup Error and Copy Error creates two delegates and two
        /// helpers, one per event field.
        /// </summary>
        public void add_DeviceBackupStorageError(ISCEvents_DeviceBackupStorageErrorEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceBackupStorageErrorDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceBackupStorageError(ISCEvents_DeviceBackupStorageErrorEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (helper.m_DeviceBackupStorageErrorDelegate != null && helper.m_DeviceBackupStorageErrorDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            // The release happens only in this branch. Removals that leave other
                            // helpers keep the wrapper alive for them.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        public void add_DeviceBackupStorageProgress(ISCEvents_DeviceBackupStorageProgressEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                // Nothing limits how many helpers are added. Each one stays advised until a remove
                // with an equal Backup Progress handler runs.
                helper.m_DeviceBackupStorageProgressDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceBackupStorageProgress(ISCEvents_DeviceBackupStorageProgressEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // A helper with a matching delegate of another event kind is never compared
                    // here, because only this field is read.
                    if (helper.m_DeviceBackupStorageProgressDelegate != null && helper.m_DeviceBackupStorageProgressDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Connection-state events share the list with the operation events. An open Disconnected
        /// subscription therefore keeps the point alive after every operation handler has been
        /// removed.
        /// </summary>
        public void add_DeviceDisconnected(ISCEvents_DeviceDisconnectedEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceDisconnectedDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceDisconnected(ISCEvents_DeviceDisconnectedEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Only one Disconnected subscription is detached per call, even if several
                    // helpers hold an equal handler.
                    if (helper.m_DeviceDisconnectedDelegate != null && helper.m_DeviceDisconnectedDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Like every add, this can open the connection point, so the first subscription of any
        /// kind pays for the lookup.
        /// </summary>
        public void add_DeviceConnected(ISCEvents_DeviceConnectedEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                ISCEvents_SinkHelper helper = new ISCEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_DeviceConnectedDelegate = h;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DeviceConnected(ISCEvents_DeviceConnectedEventHandler h)
        {
            lock (this)
            {
                int numHelpers = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (int index = 0; index < numHelpers; index++)
                {
                    ISCEvents_SinkHelper helper = (ISCEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Helpers for the Disconnected event hold a different delegate type, so they
                    // never equal a Connected handler, even when both wrap one method.
                    if (helper.m_DeviceConnectedDelegate != null && helper.m_DeviceConnectedDelegate.Equals(h))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (numHelpers == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if container does not expose
        /// UCOMIConnectionPointContainer. Construction opens nothing; the first add does the
        /// lookup.
        /// </summary>
        public ISCEvents_EventProvider(Object container)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Invokes Finalize on this instance through reflection, using the MethodInfo taken
            // from Object.
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            // Stops the garbage collector from running finalization again for this instance after
            // Dispose has run it.
            System.GC.SuppressFinalize(this);
        }
    }
}
