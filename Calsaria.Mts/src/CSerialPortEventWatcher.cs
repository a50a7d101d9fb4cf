/*
 * Raises events when serial ports appear or disappear. A WMI watcher on Win32_DeviceChangeEvent
 * fires for any device change, and each event triggers a rescan. The rescan compares the current
 * port names with the snapshot in lstSerialPorts, raises an added or removed event per port and
 * one SerialPortsChanged event if anything differed, then refreshes the snapshot. Start must be
 * called before events flow, and Dispose detaches and releases the watcher.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Calsaria.Mts
{
   public class CSerialPortEventWatcher
   {
      public event SerialPortAddedRemovedHandler SerialPortAdded;
      public event SerialPortAddedRemovedHandler SerialPortRemoved;
      public event EventHandler SerialPortsChanged;

      /// <summary>
      /// The snapshot is taken when the object is created, so ports present then are never reported
      /// as added.
      /// </summary>
      private List<string> lstSerialPorts = SerialPort.GetPortNames().ToList();

      private ManagementEventWatcher watcher;

      public CSerialPortEventWatcher()
      {
         try
         {
            WqlEventQuery eventQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");
            watcher = new ManagementEventWatcher(eventQuery);
            // If the query fails, watcher stays null and Start, Stop do nothing.
            watcher.EventArrived += new EventArrivedEventHandler(HandleEvent);
         }
         catch (ManagementException ex)
         {
            MessageBox.Show("An error occurred while trying to receive an event: " + ex.Message);
         }
         catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException)
         {
            // no device change events where the system has no WMI
            watcher = null;
         }
      }

      public void Start()
      {
         if (watcher != null)
            watcher.Start();
      }

      public void Stop()
      {
         if (watcher != null)
            watcher.Stop();
      }
      private void CheckSerialPorts()
      {
         bool blnHasChanged = false;
         List<string> serialPorts = SerialPort.GetPortNames().ToList();
         foreach (string port in serialPorts)
         {
            if (!lstSerialPorts.Contains(port))
            {
               blnHasChanged = true;
               if (SerialPortAdded != null)
                  SerialPortAdded(this, port);
            }
         }
         // Example: a snapshot of {COM1, COM3} and current ports {COM1, COM4} raise added COM4,
         // removed COM3, then one changed event.
         foreach (string port in lstSerialPorts)
         {
            if (!serialPorts.Contains(port))
            {
               blnHasChanged = true;
               if (SerialPortRemoved != null)
                  SerialPortRemoved(this, port);
            }

         }
         if (blnHasChanged && SerialPortsChanged != null)
            SerialPortsChanged(this, new EventArgs());

         lstSerialPorts = SerialPort.GetPortNames().ToList();
      }

      public void Dispose()
      {
         if (watcher != null)
         {
            // A new delegate to the same method on this instance compares equal, so this removes
            // the handler attached in the constructor.
            watcher.EventArrived -= new EventArrivedEventHandler(HandleEvent);
            watcher.Dispose();
         }
      }

      private void HandleEvent(object sender, EventArrivedEventArgs e)
      {
            CheckSerialPorts();
      }
   }
}
