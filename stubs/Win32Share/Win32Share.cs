// Stand-in for the Win32Share helper class (outside code no package registry serves): lists the
// folder shares of this machine through WMI (Win32_Share). Only the members the server calls are
// here.
using System.Collections.Generic;
using System.Management;

public class Win32Share
{
    public string Name { get; private set; }
    public string Path { get; private set; }

    public static IList<Win32Share> GetAllShares()
    {
        List<Win32Share> shares = new List<Win32Share>();
        using (ManagementClass shareClass = new ManagementClass("Win32_Share"))
        {
            foreach (ManagementObject share in shareClass.GetInstances())
                shares.Add(new Win32Share { Name = (string)share["Name"], Path = (string)share["Path"] });
        }
        return shares;
    }
}
