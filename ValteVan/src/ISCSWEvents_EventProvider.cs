/*
 * Bridges .NET event subscriptions to a COM connection point. The object given to the constructor
 * is used as a connection-point container, and the connection point for the ISCSWEvents interface
 * is looked up lazily on the first add. Every add, for any of the thirteen events, creates a new
 * sink helper, advises it on the shared connection point to get a cookie, stores the handler in
 * that sink's field for the event, and appends the sink to a shared list. Removal finds the first
 * sink holding an equal handler for that event and unadvises it by its cookie. When that sink was
 * the last one, the connection point is released so a later add starts over.
 */
using System;
using System.Runtime.InteropServices;

namespace ValteVan
{
	#region Event provider class implementation

	internal sealed partial class ISCSWEvents_EventProvider : ISCSWEvents_Event, IDisposable
	{
		/// <summary>
		/// One sink per subscription, across all events. It is null until the first add, and it is
		/// reset to null when the last sink is removed, so a null list means nothing is connected.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers = null;
		/// <summary>
		/// Set once by the constructor and never replaced. Init uses it again each time the
		/// connection point has to be looked up anew.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer = null;
		/// <summary>
		/// Null means no sink is advised. It is filled by Init and cleared when the last sink is
		/// removed.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint = null;

		// Constructor
		public ISCSWEvents_EventProvider(object pSource)
		{
			// Only the cast happens here; no COM call is made until the first add. A source that
			// is not a connection-point container fails this cast with an InvalidCastException.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) pSource;
		}

		// Helper function to retrieve the corresponding connection point
		private void Init()
		{
			// Interface ID of the outgoing event interface, taken from its Guid attribute.
			System.Guid IID_ISCSWEvents = typeof(ISCSWEvents).GUID;

			// A failed lookup surfaces as an exception and leaves m_ConnectionPoint null, so the
			// next add retries Init.
			m_ConnectionPointContainer.FindConnectionPoint(ref IID_ISCSWEvents, out m_ConnectionPoint);
			// The list is created only after the lookup succeeds. Because Init runs only while
			// m_ConnectionPoint is null, each new connection point starts with a fresh, empty
			// list.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		// ISCSWEvents Implementation

		public event ISCSWEvents_SWIDisplayOTAReportDialogEventHandler SWIDisplayOTAReportDialog
		{
			// Each of the thirteen events uses this same add/remove pattern and differs only in
			// which sink field holds the handler.
			add
			{
				// Every add and remove accessor locks the same instance, because they all share
				// the list and the connection point.
				lock (this)
				{
					// Init runs inside the lock, so two first subscribers cannot both look up a
					// connection point.
					if (m_ConnectionPoint == null)
						Init();

					// Each subscription gets its own sink and its own Advise, even a second
					// handler for the same event.
					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					// The cookie is written straight into the sink's field; remove passes it back
					// to Unadvise. If Advise throws, the sink never reaches the list.
					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					// Only this event's field is set. The sink's fields for the other events stay
					// null, which is what lets remove skip it for those events.
					pSink.m_SWIDisplayOTAReportDialogDelegate = value;
					// This list is what remove searches and what nKeys counts.
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			// Removing a handler that was never added, or removing one when nothing is subscribed,
			// does nothing.
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					// A null list gives nKeys 0, so the loop is skipped.
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						// Only this event's field is compared, so sinks made for other events are
						// passed over. Delegate Equals compares target and method, so a newly
						// built delegate over the same method and object still matches.
						if (pSink.m_SWIDisplayOTAReportDialogDelegate != null && pSink.m_SWIDisplayOTAReportDialogDelegate.Equals(value) == true)
						{
							// The sink leaves the list before Unadvise runs. If Unadvise throws,
							// the sink is already gone from the list and the connection point
							// stays held.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							// nKeys was counted before RemoveAt, so a value of 1 means this sink
							// was the only one and the list is now empty. Example: with two
							// subscriptions to any events, the first remove sees nKeys 2 and only
							// unadvises; the second sees nKeys 1 and releases.
							if (nKeys == 1)
							{
								// Nulling both fields afterwards sends the next add through Init,
								// which fetches a fresh connection point and creates a new list.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Stops after one match. The same handler added twice has two sinks
							// and needs two removes; leaving the loop also avoids indexing with a
							// count that RemoveAt has made stale.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as above, with the handler kept in
		/// m_SWIDisplayAbortRetrySkipDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayAbortRetrySkipDialogEventHandler SWIDisplayAbortRetrySkipDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayAbortRetrySkipDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayAbortRetrySkipDialogDelegate != null && pSink.m_SWIDisplayAbortRetrySkipDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayReplaceExistingDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayReplaceExistingDialogEventHandler SWIDisplayReplaceExistingDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayReplaceExistingDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayReplaceExistingDialogDelegate != null && pSink.m_SWIDisplayReplaceExistingDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayUsernamePasswordDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayUsernamePasswordDialogEventHandler SWIDisplayUsernamePasswordDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayUsernamePasswordDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayUsernamePasswordDialogDelegate != null && pSink.m_SWIDisplayUsernamePasswordDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayErrorDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayErrorDialogEventHandler SWIDisplayErrorDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayErrorDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayErrorDialogDelegate != null && pSink.m_SWIDisplayErrorDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayQuestionDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayQuestionDialogEventHandler SWIDisplayQuestionDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayQuestionDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayQuestionDialogDelegate != null && pSink.m_SWIDisplayQuestionDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayInformationDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayInformationDialogEventHandler SWIDisplayInformationDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayInformationDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayInformationDialogDelegate != null && pSink.m_SWIDisplayInformationDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayOptionsSelectionDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayOptionsSelectionDialogEventHandler SWIDisplayOptionsSelectionDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayOptionsSelectionDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayOptionsSelectionDialogDelegate != null && pSink.m_SWIDisplayOptionsSelectionDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayDriveSelectionDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayDriveSelectionDialogEventHandler SWIDisplayDriveSelectionDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayDriveSelectionDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayDriveSelectionDialogDelegate != null && pSink.m_SWIDisplayDriveSelectionDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayLanguageSelectionDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayLanguageSelectionDialogEventHandler SWIDisplayLanguageSelectionDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayLanguageSelectionDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayLanguageSelectionDialogDelegate != null && pSink.m_SWIDisplayLanguageSelectionDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIDisplayConfirmationDialogDelegate.
		/// </summary>
		public event ISCSWEvents_SWIDisplayConfirmationDialogEventHandler SWIDisplayConfirmationDialog
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIDisplayConfirmationDialogDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIDisplayConfirmationDialogDelegate != null && pSink.m_SWIDisplayConfirmationDialogDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIProgressDelegate.
		/// </summary>
		public event ISCSWEvents_SWIProgressEventHandler SWIProgress
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIProgressDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIProgressDelegate != null && pSink.m_SWIProgressDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, with the handler kept in m_SWIEventDelegate. Because nKeys counts sinks of
		/// every event, the connection point is released only when handlers for all thirteen events
		/// are gone.
		/// </summary>
		public event ISCSWEvents_SWIEventEventHandler SWIEvent
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
						Init();

					ISCSWEvents_SinkHelper pSink = new ISCSWEvents_SinkHelper();

					m_ConnectionPoint.Advise(pSink, out pSink.m_dwCookie);
					pSink.m_SWIEventDelegate = value;
					m_aEventSinkHelpers.Add(pSink);
				}
			}
			remove
			{
				lock (this)
				{
					// Find the key in the ArrayList and remove it
					Int32 nKeys = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for (Int32 i = 0; i < nKeys; i++)
					{
						ISCSWEvents_SinkHelper pSink = (ISCSWEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (pSink.m_SWIEventDelegate != null && pSink.m_SWIEventDelegate.Equals(value) == true)
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(pSink.m_dwCookie);

							if (nKeys == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Runs the finalization logic on demand, then removes the object from the finalization
		/// queue so the garbage collector does not run it again.
		/// </summary>
		public void Dispose()
		{
			// GetMethod with Instance and NonPublic finds a non-public instance method named
			// Finalize on the runtime type, and Invoke runs it on this object with no arguments.
			this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			
			// Take this object off the finalization queue
			System.GC.SuppressFinalize(this);
		}

		#endregion
	}
	#endregion
}
