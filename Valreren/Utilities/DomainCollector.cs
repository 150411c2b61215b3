using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Management;
using System.Security;
using System.ComponentModel;

namespace Valreren.Utilities
{
    public static class DomainCollector
    {


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        class WKSTA_INFO_100
        {
            public int wki100_platform_id;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string wki100_computername;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string wki100_langroup;
            public int wki100_ver_major;
            public int wki100_ver_minor;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Auto)]
        static extern int NetWkstaGetInfo(string server, int level, out IntPtr info);

        [DllImport("netapi32.dll")]
        static extern int NetApiBufferFree(IntPtr pBuf);

        private static string GetNetBiosDomain() 
        {
            string info = "";
            IntPtr buffer = IntPtr.Zero;
            WKSTA_INFO_100 wi;

            int code = NetWkstaGetInfo(null, 100, out buffer);
            try
            {
                if (code != 0)
                    throw new Win32Exception(code);
                wi = (WKSTA_INFO_100)Marshal.PtrToStructure(buffer, typeof(WKSTA_INFO_100));

                info = wi.wki100_langroup;
            }
            catch (Exception)
            {
                info = "";            
            }
            finally
            {
                NetApiBufferFree(buffer);
            }
            return info;
        }

        private static string GetMachineName()
        {
            return Environment.MachineName;
        }

        private static string GetUserDomain()
        {
            return Environment.UserDomainName;
        }

        private static string GetNameFromSystemManagement() 
        {
            string domName = null;

            try
            {
                string q = string.Format("SELECT * FROM Win32_ComputerSystem");
                ManagementObjectSearcher search = new ManagementObjectSearcher(q);
                ManagementObjectCollection searchResults = search.Get();
                foreach (ManagementObject oResult in searchResults)
                {
                    domName = oResult["Domain"].ToString();
                }
            }
            catch (Exception)
            {
                domName = null;
            }
            return domName;
        }

        private static string[] GetIP()
        {
            List<String> resultIPs = new List<String>();
            try
            {
                string hName = Dns.GetHostName();
                IPAddress[] IPs = Dns.GetHostEntry(hName).AddressList;
                foreach (IPAddress ip in IPs)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        resultIPs.Add(ip.ToString());
                }
            }
            catch (Exception)
            { }
            return resultIPs.ToArray();
        }

        private static string[] HostNamesFromIP()
        {
            List<String> hostNames = new List<String>();

            try
            {

                string hName = Dns.GetHostName();
                IPAddress[] IPs = Dns.GetHostEntry(hName).AddressList;
                foreach (IPAddress ip in IPs)
                {
                    hostNames.Add(Dns.GetHostByAddress(ip).HostName);

                }
            }
            catch (Exception)
            {
            }
            return hostNames.ToArray();
        }

        private static void AddIfNew(ref List<string> list, string s) 
        {
            if (!string.IsNullOrEmpty(s) && !list.Contains(s))
                list.Add(s);
        }

        private static string[] GetNetUseOutput()
        {
            ProcessStartInfo preference = new ProcessStartInfo();
            preference.FileName = "net.exe";
            preference.Arguments = "use";
            preference.CreateNoWindow = true;
            preference.UseShellExecute = false;
            preference.RedirectStandardOutput = true;
            string fileWithOutPut = Path.GetTempFileName();

            Process newProcess = Process.Start(preference);
            using (newProcess)
            {
                if (newProcess != null)
                    newProcess.WaitForExit();
                File.WriteAllText(fileWithOutPut, newProcess.StandardOutput.ReadToEnd());
            }
            newProcess = null;

            string[] lines = File.ReadAllLines(fileWithOutPut);
            File.Delete(fileWithOutPut); // do not keep this file
            return lines;
        }

        public static string[] GetDomainProposals(bool includeIPs, bool examineExistingConnections)
        {

            List<string> result = new List<string>();
            // get netbios domian 
            AddIfNew(ref result, GetNetBiosDomain());

            // get machine name
            AddIfNew(ref result, GetMachineName());

            // get user domain name
            AddIfNew(ref result, GetUserDomain());

            // get system management name
            AddIfNew(ref result, GetNameFromSystemManagement());

            // get host Names from host addresses
            string[] hNames = HostNamesFromIP();
            foreach (string h in hNames)
            {
                AddIfNew(ref result, h);
            }

            if (includeIPs)
            {
                // get IP addresses
                string[] ips = GetIP();
                foreach (string ip in ips)
                {
                    AddIfNew(ref result, ip);
                }
            }

            if (examineExistingConnections)
            {
                // get output from "net use"
                string[] netUseOutput = GetNetUseOutput();
                foreach (string line in netUseOutput)
                {
                    if (line.Contains(@"\\"))
                    {
                        string conns = line.Substring(line.IndexOf(@"\\") + 2);
                        if (conns.Contains(@"\"))
                        {
                            conns = conns.Substring(0, conns.IndexOf(@"\"));
                            AddIfNew(ref result, conns);
                        }
                    }
                }
            }
            return result.ToArray();
        }
    }
}
