#pragma warning disable 1591

namespace ValteVan
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Helps implement the event sink, don't call it directly
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ISCSequentialStreamSink_SinkHelper : ISCSequentialStreamSink
    {
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSequentialStreamSink_OnWriteEventHandler m_OnWriteDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSequentialStreamSink_OnReadEventHandler m_OnReadDelegate;
        
        /// <summary>
        /// The cookie which this sink is connected to the connection point, don't
        /// change this value
        /// </summary>
        public int m_dwCookie;
        
        /// <exclude/>
        public void OnWrite(int a)
        {
            // Each helper carries only the delegate for the one event it was added for, so the
            // other callback on the same helper arrives here with a null delegate and is ignored.
            if ((this.m_OnWriteDelegate != null))
            {
                this.m_OnWriteDelegate(a);
            }
        }
        
        /// <exclude/>
        public void OnRead(object a, int b)
        {
            if ((this.m_OnReadDelegate != null))
            {
                this.m_OnReadDelegate(a, b);
            }
        }
        
        /// <exclude/>
        internal ISCSequentialStreamSink_SinkHelper()
        {
            // The cookie stays 0 until Advise writes the real one back through its out parameter.
            this.m_dwCookie = 0;
            this.m_OnWriteDelegate = null;
            this.m_OnReadDelegate = null;
        }
    }
    
    
    /// <summary>
    /// Event source helper, don't call it directly
    /// </summary>
    internal sealed partial class ISCSequentialStreamSink_EventProvider : ISCSequentialStreamSink_Event, System.IDisposable
    {
        
        /// <summary>
        /// The COM object passed to the constructor; it is kept so the connection point can be
        /// looked up again after it has been released.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per added handler; it is null before the first add and again after
        /// the last handler is removed, and Init recreates it.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected; add calls test it to decide whether Init must run first.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;
        
        private void Init()
        {
            // The connection point is found by the sink interface's GUID, so the sink type and the
            // source's outgoing interface must share that GUID.
            System.Guid g = typeof(ISCSequentialStreamSink).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out m_ConnectionPoint);
            // Replaces the list with an empty one, so any helpers from before are no longer
            // tracked here.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <exclude/>
        public void add_OnWrite(ISCSequentialStreamSink_OnWriteEventHandler a)
        {
            // Locking on the provider instance serializes all add and remove calls, so the
            // connection point and the helper list change together.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Connects lazily, on the first add or on the first add after the last handler was
                // removed.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // A new helper is made for every handler, so each handler gets its own advise
                // connection and cookie, even when the same delegate is added twice.
                ISCSequentialStreamSink_SinkHelper tempSinkHelper = new ISCSequentialStreamSink_SinkHelper();
                // Advise runs before the delegate is set; a call arriving in between finds a null
                // delegate and is dropped. If Advise throws, the helper is never added to the list
                // and the lock is still released.
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempSinkHelper.m_dwCookie);
                tempSinkHelper.m_OnWriteDelegate = a;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                // Releasing in finally keeps the lock from being held when Advise or Init throws.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <exclude/>
        public void remove_OnWrite(ISCSequentialStreamSink_OnWriteEventHandler a)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // With no list (nothing added yet, or everything removed), the count is 0, the
                // loop does not run and the remove does nothing.
                int tempCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int tempIndex = 0;
                for (
                ; (tempIndex < tempCount); 
                tempIndex = (tempIndex + 1))
                {
                    ISCSequentialStreamSink_SinkHelper tempSinkHelper = ((ISCSequentialStreamSink_SinkHelper)(m_aEventSinkHelpers[tempIndex]));
                    // Delegate equality compares target and method, so an equal delegate built
                    // elsewhere still matches. Only the first match is removed; a handler added
                    // twice needs two removes.
                    if (((tempSinkHelper.m_OnWriteDelegate != null) 
                                && (tempSinkHelper.m_OnWriteDelegate.Equals(a) == true)))
                    {
                        // RemoveAt shifts later items down, but the break right after keeps the
                        // loop from reading past the shortened list with the old count.
                        m_aEventSinkHelpers.RemoveAt(tempIndex);
                        // Disconnects this helper with the cookie that Advise returned for it.
                        m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                        // A count of 1 taken before the removal means the list is now empty. For
                        // example, with two handlers added, removing one leaves the connection
                        // point alive, and removing the second releases it.
                        if ((tempCount == 1))
                        {
                            // Releases the runtime callable wrapper's reference to the connection
                            // point; then both fields are cleared so the next add runs Init again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        // Stops after one match, so other helpers holding the same delegate stay
                        // connected.
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <exclude/>
        public void add_OnRead(ISCSequentialStreamSink_OnReadEventHandler a)
        {
            // Mirrors add_OnWrite, except that the new helper stores the OnRead delegate.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                ISCSequentialStreamSink_SinkHelper tempSinkHelper = new ISCSequentialStreamSink_SinkHelper();
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempSinkHelper.m_dwCookie);
                tempSinkHelper.m_OnReadDelegate = a;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <exclude/>
        public void remove_OnRead(ISCSequentialStreamSink_OnReadEventHandler a)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Mirrors remove_OnWrite, matching on each helper's OnRead delegate instead.
                int tempCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int tempIndex = 0;
                for (
                ; (tempIndex < tempCount); 
                tempIndex = (tempIndex + 1))
                {
                    ISCSequentialStreamSink_SinkHelper tempSinkHelper = ((ISCSequentialStreamSink_SinkHelper)(m_aEventSinkHelpers[tempIndex]));
                    if (((tempSinkHelper.m_OnReadDelegate != null) 
                                && (tempSinkHelper.m_OnReadDelegate.Equals(a) == true)))
                    {
                        m_aEventSinkHelpers.RemoveAt(tempIndex);
                        m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                        // As in remove_OnWrite, a count of 1 before removal means this was the
                        // last helper, whichever event it served.
                        if ((tempCount == 1))
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <exclude/>
        public ISCSequentialStreamSink_EventProvider(object container)
        {
            // The cast throws InvalidCastException when the object does not support the connection
            // point container interface. No connection is made here; that waits for the first add.
            this.m_ConnectionPointContainer = ((UCOMIConnectionPointContainer)(container));
        }

        /// <exclude/>
        public void Dispose()
        {
            // Looks up a non-public instance method named Finalize on this type by reflection and
            // invokes it on this instance, so disposing runs the same cleanup as finalization.
            typeof(ISCSequentialStreamSink_EventProvider).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization afterwards stops the garbage collector from running that
            // cleanup a second time.
            System.GC.SuppressFinalize(this);
        }
    }
    
    
    /// <summary>
    /// Helps implement the event sink, don't call it directly
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ISCSWEvents_SinkHelper : ISCSWEvents
    {
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayOTAReportDialogEventHandler m_SWIDisplayOTAReportDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayAbortRetrySkipDialogEventHandler m_SWIDisplayAbortRetrySkipDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayReplaceExistingDialogEventHandler m_SWIDisplayReplaceExistingDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayUsernamePasswordDialogEventHandler m_SWIDisplayUsernamePasswordDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayErrorDialogEventHandler m_SWIDisplayErrorDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayQuestionDialogEventHandler m_SWIDisplayQuestionDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayInformationDialogEventHandler m_SWIDisplayInformationDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayOptionsSelectionDialogEventHandler m_SWIDisplayOptionsSelectionDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayDriveSelectionDialogEventHandler m_SWIDisplayDriveSelectionDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayLanguageSelectionDialogEventHandler m_SWIDisplayLanguageSelectionDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIDisplayConfirmationDialogEventHandler m_SWIDisplayConfirmationDialogDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIProgressEventHandler m_SWIProgressDelegate;
        
        /// <summary>
        /// Object which implements the event method
        /// </summary>
        public ISCSWEvents_SWIEventEventHandler m_SWIEventDelegate;
        
        /// <summary>
        /// The cookie which this sink is connected to the connection point, don't
        /// change this value
        /// </summary>
        public int m_dwCookie;
        
        /// <exclude/>
        public void SWIDisplayOTAReportDialog(ISCSWOTAReportDialog a)
        {
            // Every dialog callback below follows the same pattern: the COM source's argument goes
            // straight to the stored delegate, and the call is ignored when the delegate is null.
            if ((this.m_SWIDisplayOTAReportDialogDelegate != null))
            {
                this.m_SWIDisplayOTAReportDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayAbortRetrySkipDialog(ISCSWAbortRetrySkipDialog a)
        {
            if ((this.m_SWIDisplayAbortRetrySkipDialogDelegate != null))
            {
                this.m_SWIDisplayAbortRetrySkipDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayReplaceExistingDialog(ISCSWReplaceExistingDialog a)
        {
            if ((this.m_SWIDisplayReplaceExistingDialogDelegate != null))
            {
                this.m_SWIDisplayReplaceExistingDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayUsernamePasswordDialog(ISCSWUsernamePasswordDialog a)
        {
            if ((this.m_SWIDisplayUsernamePasswordDialogDelegate != null))
            {
                this.m_SWIDisplayUsernamePasswordDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayErrorDialog(ISCSWErrorDialog a)
        {
            if ((this.m_SWIDisplayErrorDialogDelegate != null))
            {
                this.m_SWIDisplayErrorDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayQuestionDialog(ISCSWQuestionDialog a)
        {
            if ((this.m_SWIDisplayQuestionDialogDelegate != null))
            {
                this.m_SWIDisplayQuestionDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayInformationDialog(ISCSWInformationDialog a)
        {
            if ((this.m_SWIDisplayInformationDialogDelegate != null))
            {
                this.m_SWIDisplayInformationDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayOptionsSelectionDialog(ISCSWOptionsSelectionDialog a)
        {
            if ((this.m_SWIDisplayOptionsSelectionDialogDelegate != null))
            {
                this.m_SWIDisplayOptionsSelectionDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayDriveSelectionDialog(ISCSWDriveSelectionDialog a)
        {
            if ((this.m_SWIDisplayDriveSelectionDialogDelegate != null))
            {
                this.m_SWIDisplayDriveSelectionDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayLanguageSelectionDialog(ISCSWLanguageSelectionDialog a)
        {
            if ((this.m_SWIDisplayLanguageSelectionDialogDelegate != null))
            {
                this.m_SWIDisplayLanguageSelectionDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIDisplayConfirmationDialog(ISCSWConfirmationDialog a)
        {
            if ((this.m_SWIDisplayConfirmationDialogDelegate != null))
            {
                this.m_SWIDisplayConfirmationDialogDelegate(a);
            }
        }
        
        /// <exclude/>
        public void SWIProgress(short a, ref bool b)
        {
            // When no delegate is set, b keeps whatever value the COM caller passed in, and that
            // value goes back unchanged.
            if ((this.m_SWIProgressDelegate != null))
            {
                // The ref parameter is handed to the delegate as out, so a delegate must assign b,
                // and its value becomes the result returned to the COM caller.
                this.m_SWIProgressDelegate(a, out b);
            }
        }
        
        /// <exclude/>
        public void SWIEvent(ScSWEvent a, ref bool b)
        {
            // Same as SWIProgress: with no delegate, the caller's b comes back unchanged;
            // otherwise the delegate's out value is returned through the ref parameter.
            if ((this.m_SWIEventDelegate != null))
            {
                this.m_SWIEventDelegate(a, out b);
            }
        }
        
        /// <exclude/>
        internal ISCSWEvents_SinkHelper()
        {
            // A helper starts with every delegate null and cookie 0, so it ignores all callbacks
            // until a delegate field is assigned. The internal constructor means only code in this
            // assembly can create one.
            this.m_dwCookie = 0;
            this.m_SWIDisplayOTAReportDialogDelegate = null;
            this.m_SWIDisplayAbortRetrySkipDialogDelegate = null;
            this.m_SWIDisplayReplaceExistingDialogDelegate = null;
            this.m_SWIDisplayUsernamePasswordDialogDelegate = null;
            this.m_SWIDisplayErrorDialogDelegate = null;
            this.m_SWIDisplayQuestionDialogDelegate = null;
            this.m_SWIDisplayInformationDialogDelegate = null;
            this.m_SWIDisplayOptionsSelectionDialogDelegate = null;
            this.m_SWIDisplayDriveSelectionDialogDelegate = null;
            this.m_SWIDisplayLanguageSelectionDialogDelegate = null;
            this.m_SWIDisplayConfirmationDialogDelegate = null;
            this.m_SWIProgressDelegate = null;
            this.m_SWIEventDelegate = null;
        }
    }
}
