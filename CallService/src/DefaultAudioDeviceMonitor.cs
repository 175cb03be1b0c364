/*
 * Polls Windows Core Audio once per second on a background thread for the default console render
 * and capture endpoints, and calls DeviceService.autoAudioDeviceChange when either friendly name
 * differs from the cached one. The cache fields are shared by the getter methods and the polling
 * loop, so calling a getter first seeds the value the loop compares against. If no getter ran, the
 * fields start null and the first poll fires the callback for any non-null name. StartMonitoring
 * must run before StopMonitoring.
 */
using NAudio.CoreAudioApi;
using System;
using System.Threading;

namespace CallService
{
    class DefaultAudioDeviceMonitor
    {
        /// <summary>
        /// Created on first read of Instance.
        /// </summary>
        private static DefaultAudioDeviceMonitor instance;
        public static DefaultAudioDeviceMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DefaultAudioDeviceMonitor();
                }
                return instance;
            }


        }

        MMDeviceEnumerator enumerator;
        string defaultRenderDevice;
        string defaultCaptureDevice;

        Thread monitorThread;
        /// <summary>
        /// Read by the loop on each pass; clearing it ends the loop after the current sleep, so
        /// StopMonitoring can block for about a second.
        /// </summary>
        bool keepMonitoring = false;

        public DefaultAudioDeviceMonitor()
        {
            enumerator = new MMDeviceEnumerator();
        }

        public void StartMonitoring()
        {
            keepMonitoring = true;
            monitorThread = new Thread(MonitorThread);
            monitorThread.Start();
            
        }

        public void StopMonitoring()
        {
            keepMonitoring = false;
            // monitorThread is only assigned in StartMonitoring, so that must have been called
            // first.
            monitorThread.Join();
        }

        public string GetDefaultRenderName()
        {
            // Stays empty if the lookup throws or the device has no name, and that empty value is
            // then cached.
            string name = string.Empty;
            try
            {
                var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);
                if (!string.IsNullOrEmpty(device?.FriendlyName))
                {
                    name = device?.FriendlyName;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs even after an exception, so a missing device is cached as empty and a later
                // poll treats its return as a change.
                defaultRenderDevice = name;
            }
            return defaultRenderDevice;
        }
        public string GetDefaultCaptureName()
        {
            string name = string.Empty;
            try
            {
                var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
                if (!string.IsNullOrEmpty(device?.FriendlyName))
                {
                    name = device?.FriendlyName;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                defaultCaptureDevice = name;

            }
            return defaultCaptureDevice;

        }
        void MonitorThread()
        {
            try
            {
                while (keepMonitoring)
                {
                    // Render and capture are checked in separate try blocks so a failure on one
                    // flow does not skip the other.
                    try
                    {
                        var drive = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);
                        if (drive != null)
                        {
                            if (defaultRenderDevice != drive.FriendlyName)
                            {
                                defaultRenderDevice = drive.FriendlyName;
                                // Fires once per changed flow, so a render and capture change in
                                // the same pass calls it twice.
                                DeviceService.autoAudioDeviceChange();
                            }


                        }
                    }
                    catch (Exception)
                    {

                    }


                    try
                    {
                        var drive1 = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
                        if (drive1 != null)
                        {
                            if (defaultCaptureDevice != drive1.FriendlyName)
                            {
                                defaultCaptureDevice = drive1.FriendlyName;
                                DeviceService.autoAudioDeviceChange();
                            }

                        }
                    }
                    catch (Exception)
                    {

                    }

                    // Sets the one-second polling interval.
                    Thread.Sleep(1000);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

        }
    }
}
