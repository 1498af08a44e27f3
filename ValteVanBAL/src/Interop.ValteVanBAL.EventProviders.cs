/*
 * Bridges COM connection-point events to .NET delegates for two event interfaces. Each provider
 * stores a COM object cast to a connection-point container, and the first handler added runs Init,
 * which looks up the connection point for the interface GUID and creates the helper list. Every
 * added handler gets its own sink helper, advised on that point, whose cookie is kept for a later
 * Unadvise. Removing a handler finds its helper by delegate equality and unadvises it; removing
 * the last one releases the connection point so the next add connects again. All add and remove
 * work runs under a lock on the provider instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace ValteVanBAL
{
   // the event provider class
   internal sealed partial class ISCBALSequentialStreamSink_EventProvider : ISCBALSequentialStreamSink_Event, IDisposable
   {
      /// <summary>
      /// Set only by the constructor's cast, which throws if the object does not expose this
      /// interface.
      /// </summary>
      private UCOMIConnectionPointContainer m_ConnectionPointContainer;
      /// <summary>
      /// One sink helper per added handler, in add order; null before the first add and again after
      /// the last removal.
      /// </summary>
      private ArrayList m_aEventSinkHelpers;
      /// <summary>
      /// Null means not connected; the add methods test it to run Init lazily.
      /// </summary>
      private UCOMIConnectionPoint m_ConnectionPoint;
      private void Init()
          {
              // The event interface's GUID selects which connection point the container returns.
              Guid chkGuid = typeof(ISCBALSequentialStreamSink).GUID;
              m_ConnectionPointContainer.FindConnectionPoint(ref chkGuid, out m_ConnectionPoint);
              m_aEventSinkHelpers = new System.Collections.ArrayList();
          }
      
      public void add_OnWrite(ISCBALSequentialStreamSink_OnWriteEventHandler handler)
      {
         lock (this)
         {
            if (m_ConnectionPoint == null)
               Init();
                  ISCBALSequentialStreamSink_SinkHelper sinkHelper = new ISCBALSequentialStreamSink_SinkHelper();
            // The cookie from Advise is stored on the helper itself so that removal can unadvise
            // exactly this registration.
            m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
            sinkHelper.m_OnWriteDelegate = handler;
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }
      
      public void remove_OnWrite(ISCBALSequentialStreamSink_OnWriteEventHandler handler)
      {
         lock (this)
         {
            // A null list means no handler is registered, so the count is 0 and the loop is
            // skipped.
            int eventSinkCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
            for (int i = 0; i < eventSinkCount; i++)
            {
                           ISCBALSequentialStreamSink_SinkHelper sinkHelper = (ISCBALSequentialStreamSink_SinkHelper)(m_aEventSinkHelpers[i]);
               // Only the first equal handler is removed, because of the break; a handler added
               // twice needs two removals.
               if (sinkHelper.m_OnWriteDelegate != null && sinkHelper.m_OnWriteDelegate.Equals(handler))
               {
                  m_aEventSinkHelpers.RemoveAt(i);
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                          // The count was taken before RemoveAt, so 1 means the list is now empty;
                          // with two helpers, one removal leaves the connection open.
                          if (eventSinkCount == 1)
                  {
                     // Releases the COM connection point and clears both fields, so the next add
                     // runs Init again.
                     Marshal.ReleaseComObject(m_ConnectionPoint);
                     m_ConnectionPoint = null;
                     m_aEventSinkHelpers = null;
                  }
                  break;
               }
            }
         }
      }

      public void add_OnRead(ISCBALSequentialStreamSink_OnReadEventHandler handler)
      {
         lock (this)
         {
            if (m_ConnectionPoint == null)
               Init();
                  ISCBALSequentialStreamSink_SinkHelper sinkHelper = new ISCBALSequentialStreamSink_SinkHelper();
            // Same pattern as the write handler: one helper and one Advise cookie per read
            // handler.
            m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
            sinkHelper.m_OnReadDelegate = handler;
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }
      
      public void remove_OnRead(ISCBALSequentialStreamSink_OnReadEventHandler handler)
      {
         lock (this)
         {
            int eventSinkCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
            for (int i = 0; i < eventSinkCount; i++)
            {
                           ISCBALSequentialStreamSink_SinkHelper sinkHelper = (ISCBALSequentialStreamSink_SinkHelper)(m_aEventSinkHelpers[i]);
               // Helpers created for write handlers have no read delegate, so the null check skips
               // them.
               if (sinkHelper.m_OnReadDelegate != null && sinkHelper.m_OnReadDelegate.Equals(handler))
               {
                  m_aEventSinkHelpers.RemoveAt(i);
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                          // As with the write event, 1 here is the count before removal.
                          if (eventSinkCount == 1)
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

      /// <summary>
      /// Only stores the container; no connection is made until a handler is added.
      /// </summary>
      public ISCBALSequentialStreamSink_EventProvider(Object container)
      {
          m_ConnectionPointContainer = (UCOMIConnectionPointContainer)(container);
      }

      public void Dispose()
      {
         // Calls this type's non-public instance Finalize by reflection, then suppresses
         // finalization so the GC does not run it a second time.
         GetType().GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
         System.GC.SuppressFinalize(this);
      }
   }

   // the event provider class
   internal sealed partial class ISCBALEvents_EventProvider : ISCBALEvents_Event, IDisposable
   {
      private UCOMIConnectionPointContainer m_ConnectionPointContainer;
      private ArrayList m_aEventSinkHelpers;
      private UCOMIConnectionPoint m_ConnectionPoint;
      
      private void Init()
      {
         Guid chkGuid = typeof(ISCBALEvents).GUID;
         // Same lookup as the stream sink provider, keyed on the events interface GUID.
         m_ConnectionPointContainer.FindConnectionPoint(ref chkGuid, out m_ConnectionPoint);
         m_aEventSinkHelpers = new System.Collections.ArrayList();
      }
      
      public void add_OnDeviceListChanged(ISCBALEvents_OnDeviceListChangedEventHandler handler)
      {
         lock (this)
         {
            if (m_ConnectionPoint == null)
               Init();
            ISCBALEvents_SinkHelper sinkHelper = new ISCBALEvents_SinkHelper();
            // Each device-list handler gets its own registration and cookie.
            m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
            sinkHelper.m_OnDeviceListChangedDelegate = handler;
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }
      
      public void remove_OnDeviceListChanged(ISCBALEvents_OnDeviceListChangedEventHandler handler)
      {
         lock (this)
         {
            int eventSinkCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
            for (int i = 0; i < eventSinkCount; i++)
            {
               ISCBALEvents_SinkHelper sinkHelper = (ISCBALEvents_SinkHelper)(m_aEventSinkHelpers[i]);
               // Matching uses delegate equality, so a handler equal to an added one can remove
               // it.
               if (sinkHelper.m_OnDeviceListChangedDelegate != null && sinkHelper.m_OnDeviceListChangedDelegate.Equals(handler))
               {
                  m_aEventSinkHelpers.RemoveAt(i);
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                  // Holds the pre-removal count; 1 means this was the last registered helper.
                  if (eventSinkCount == 1)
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

      public ISCBALEvents_EventProvider(Object container)
      {
         m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
      }

      public void Dispose()
      {
         GetType().GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
         System.GC.SuppressFinalize(this);
      }
   }
}
