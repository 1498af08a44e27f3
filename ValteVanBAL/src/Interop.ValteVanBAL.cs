using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ValteVanBAL
{
   // The types of the phone connectivity layer's BAL that the event providers in
   // Interop.ValteVanBAL.EventProviders.cs and ValteVanor call. Only the two source interfaces have
   // IDs in the code (the providers look them up); the others' GUIDs and dispatch ids are unknown
   // and not given.

   /// <summary>
   /// The BAL application's own interface: the phones attached now.
   /// </summary>
   public interface ISCBALApplication
   {
      ISCBALDeviceCollection ConnectedDevices { get; }
   }

   /// <summary>
   /// The coclass interface of the BAL application: its interface and its device-list event.
   /// </summary>
   public interface BALApplication : ISCBALApplication, ISCBALEvents_Event
   {
   }

   /// <summary>
   /// The attached phones; enumerating gives ISCBALDevice.
   /// </summary>
   public interface ISCBALDeviceCollection : IEnumerable
   {
   }

   public interface ISCBALDevice
   {
      string Id { get; }
      string Manufacturer { get; }
      string Model { get; }
      string ConnectionBearer { get; }
      ISCBALDeviceServiceCollection Services { get; }
   }

   public interface ISCBALDeviceServiceCollection
   {
      ISCBALDeviceService this[string Name] { get; }
   }

   public interface ISCBALDeviceService
   {
      /// <summary>
      /// Starts the service and returns its stream; the stream object is also a
      /// BALApplicationAsyncStream.
      /// </summary>
      ISCBALSequentialStream StartServiceOnStream();
   }

   /// <summary>
   /// Blocking stream: Write returns the bytes written, Read fills Data with a byte array.
   /// </summary>
   public interface ISCBALSequentialStream
   {
      int Write([In, MarshalAs(UnmanagedType.Struct)] object ByteArray);
      int Read([In] int BytesToRead, [MarshalAs(UnmanagedType.Struct)] out object Data);
   }

   /// <summary>
   /// Asynchronous stream: results come back through OnRead and OnWrite.
   /// </summary>
   public interface ISCBALSequentialStreamAsync
   {
      void Write([In, MarshalAs(UnmanagedType.Struct)] object ByteArray);
      void Read([In] int BytesToRead);
   }

   /// <summary>
   /// The coclass interface of the asynchronous stream: its interface and its sink events.
   /// </summary>
   public interface BALApplicationAsyncStream : ISCBALSequentialStreamAsync, ISCBALSequentialStreamSink_Event
   {
   }

   [ComImport, Guid("01DD83C6-3A71-4A0A-B1B8-DE2EAA3B088C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   public interface ISCBALSequentialStreamSink
   {
      void OnRead([MarshalAs(UnmanagedType.Struct)] object pbData, int hError);
      void OnWrite(int hError);
   }

   [ComVisible(false)]
   public delegate void ISCBALSequentialStreamSink_OnReadEventHandler([MarshalAs(UnmanagedType.Struct)] object pbData, int hError);

   [ComVisible(false)]
   public delegate void ISCBALSequentialStreamSink_OnWriteEventHandler(int hError);

   [ComEventInterface(typeof(ISCBALSequentialStreamSink), typeof(ISCBALSequentialStreamSink_EventProvider)), ComVisible(false)]
   public interface ISCBALSequentialStreamSink_Event
   {
      event ISCBALSequentialStreamSink_OnReadEventHandler OnRead;
      event ISCBALSequentialStreamSink_OnWriteEventHandler OnWrite;
   }

   [ClassInterface(ClassInterfaceType.None)]
   public sealed class ISCBALSequentialStreamSink_SinkHelper : ISCBALSequentialStreamSink
   {
      public ISCBALSequentialStreamSink_OnWriteEventHandler m_OnWriteDelegate;
      public ISCBALSequentialStreamSink_OnReadEventHandler m_OnReadDelegate;
      public int m_dwCookie;

      internal ISCBALSequentialStreamSink_SinkHelper()
      {
         m_dwCookie = 0;
         m_OnWriteDelegate = null;
         m_OnReadDelegate = null;
      }

      public void OnRead(object pbData, int hError)
      {
         if (m_OnReadDelegate != null)
            m_OnReadDelegate(pbData, hError);
      }

      public void OnWrite(int hError)
      {
         if (m_OnWriteDelegate != null)
            m_OnWriteDelegate(hError);
      }
   }

   [ComImport, Guid("A773A161-F265-11D6-ABEF-0002A5FC6652"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   public interface ISCBALEvents
   {
      void OnDeviceListChanged();
   }

   [ComVisible(false)]
   public delegate void ISCBALEvents_OnDeviceListChangedEventHandler();

   [ComEventInterface(typeof(ISCBALEvents), typeof(ISCBALEvents_EventProvider)), ComVisible(false)]
   public interface ISCBALEvents_Event
   {
      event ISCBALEvents_OnDeviceListChangedEventHandler OnDeviceListChanged;
   }

   [ClassInterface(ClassInterfaceType.None)]
   public sealed class ISCBALEvents_SinkHelper : ISCBALEvents
   {
      public ISCBALEvents_OnDeviceListChangedEventHandler m_OnDeviceListChangedDelegate;
      public int m_dwCookie;

      internal ISCBALEvents_SinkHelper()
      {
         m_dwCookie = 0;
         m_OnDeviceListChangedDelegate = null;
      }

      public void OnDeviceListChanged()
      {
         if (m_OnDeviceListChangedDelegate != null)
            m_OnDeviceListChangedDelegate();
      }
   }

   // The providers expose add_X and remove_X methods; these halves join them to their event
   // interfaces.
   internal sealed partial class ISCBALSequentialStreamSink_EventProvider
   {
      event ISCBALSequentialStreamSink_OnReadEventHandler ISCBALSequentialStreamSink_Event.OnRead
      {
         add { add_OnRead(value); }
         remove { remove_OnRead(value); }
      }

      event ISCBALSequentialStreamSink_OnWriteEventHandler ISCBALSequentialStreamSink_Event.OnWrite
      {
         add { add_OnWrite(value); }
         remove { remove_OnWrite(value); }
      }
   }

   internal sealed partial class ISCBALEvents_EventProvider
   {
      event ISCBALEvents_OnDeviceListChangedEventHandler ISCBALEvents_Event.OnDeviceListChanged
      {
         add { add_OnDeviceListChanged(value); }
         remove { remove_OnDeviceListChanged(value); }
      }
   }
}
