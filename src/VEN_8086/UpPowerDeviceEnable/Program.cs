/*
 * Sets the Enable flag to false on every MSPower_DeviceEnable instance in the root\WMI namespace
 * whose InstanceName contains one of a fixed list of hardware ID fragments. Main builds the list,
 * reads all instances once, tests each one against every fragment, and writes matches back with
 * Put. A WMI error is printed to the console and ends the run.
 */
using System;
using System.Management;
using System.Collections.Generic;

namespace UpPowerDeviceEnable
{
    class Program
    {
        static void Main(string[] args)
        {
            // Each entry is matched as a case-sensitive substring of InstanceName, so it must keep
            // this exact VEN_xxxx&DEV_xxxx form and casing.
            List<string> deviceIds = new List<string>();
            deviceIds.Add("VEN_8086&DEV_22C1");
            deviceIds.Add("VEN_8086&DEV_22C2");
            deviceIds.Add("VEN_8086&DEV_22C3");
            deviceIds.Add("VEN_8086&DEV_22C4");
            deviceIds.Add("VEN_8086&DEV_22C5");
            deviceIds.Add("VEN_8086&DEV_22C6");
            deviceIds.Add("VEN_8086&DEV_22C7");
            deviceIds.Add("VEN_8086&DEV_5AAC");
            deviceIds.Add("VEN_8086&DEV_9DEB");
            deviceIds.Add("VEN_8086&DEV_9DE8");
            deviceIds.Add("VEN_8086&DEV_9DC5");
            deviceIds.Add("VEN_8086&DEV_A0E8");
            deviceIds.Add("VEN_8086&DEV_A0EB");
            deviceIds.Add("VEN_8086&DEV_A0C5");
            deviceIds.Add("VEN_8086&DEV_4B7B");
            deviceIds.Add("VEN_8086&DEV_4B4C");
            deviceIds.Add("VEN_8086&DEV_51E8");
            deviceIds.Add("VEN_8086&DEV_51EA");
            deviceIds.Add("VEN_8086&DEV_51EB");
            deviceIds.Add("VEN_8086&DEV_51C5");
            deviceIds.Add("VEN_8086&DEV_54C5");
            deviceIds.Add("VEN_8086&DEV_54EB");
            deviceIds.Add("VEN_8086&DEV_54EA");
            deviceIds.Add("VEN_8086&DEV_228E");
            deviceIds.Add("VEN_8086&DEV_5AC2");
            deviceIds.Add("VEN_8086&DEV_5AC4");
            deviceIds.Add("VEN_8086&DEV_5AC6");
            deviceIds.Add("VEN_8086&DEV_9DAA");
            deviceIds.Add("VEN_8086&DEV_9DAB");
            deviceIds.Add("VEN_8086&DEV_9DFB");
            deviceIds.Add("VEN_8086&DEV_A0AA");
            deviceIds.Add("VEN_8086&DEV_A0AB");
            deviceIds.Add("VEN_8086&DEV_A0FB");
            deviceIds.Add("VEN_8086&DEV_4B2A");
            deviceIds.Add("VEN_8086&DEV_4B2B");
            deviceIds.Add("VEN_8086&DEV_51FB");
            deviceIds.Add("VEN_8086&DEV_54FB");
            deviceIds.Add("VEN_8086&DEV_54AB");
            deviceIds.Add("VEN_8086&DEV_54E8");
            deviceIds.Add("VEN_8086&DEV_54E9");
            deviceIds.Add("VEN_8086&DEV_54EA");
            deviceIds.Add("VEN_8086&DEV_7E7A");
            deviceIds.Add("VEN_8086&DEV_7E78");
            deviceIds.Add("VEN_8086&DEV_7E79");
            deviceIds.Add("VEN_8086&DEV_7E27");

            try
            {
                // The query has no WHERE clause and returns every instance of the class; all
                // filtering happens in the loops below.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\WMI", "SELECT * FROM MSPower_DeviceEnable");
                foreach (ManagementObject objMgmt in searcher.Get())
                {
                    foreach (string deviceId in deviceIds)
                    {
                        // Every instance is tested against every entry, so an instance that
                        // matches several entries, or an entry listed twice, is processed once per
                        // match.
                        if (objMgmt["InstanceName"].ToString().Contains(deviceId))
                        {
                            // Enable is cast directly to bool, and only a true value is changed to
                            // false.
                            if ((bool)objMgmt["Enable"])
                            {
                                objMgmt["Enable"] = false;
                            }
                            // Put writes the instance back to WMI on every match, even when Enable
                            // was already false and nothing changed.
                            objMgmt.Put();
                        }
                    }
                }
            }
            catch (ManagementException e)
            {
                // Only ManagementException is caught here, and other exceptions propagate out of
                // Main. After this message the program ends without retrying.
                Console.WriteLine("An error occurred while querying for WMI data: " + e.Message);
            }
        }
    }
}
