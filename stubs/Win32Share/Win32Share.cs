// Stand-in for the Win32Share helper class (outside code no package registry serves): lists the
// folder shares of this machine through WMI (Win32_Share); where the runtime has no WMI (Mono), the
// machine has no Windows shares and the list is empty. Only the members the server calls are here.
using System.Collections.Generic;
using System.Management;

public class Win32Share
{
    public string Name { get; private set; }
    public string Path { get; private set; }

    public static IList<Win32Share> GetAllShares()
    {
        List<Win32Share> shares = new List<Win32Share>();
        try
        {
            using (ManagementClass shareClass = new ManagementClass("Win32_Share"))
                foreach (ManagementObject share in shareClass.GetInstances())
                    shares.Add(new Win32Share { Name = (string)share["Name"], Path = (string)share["Path"] });
        }
        catch (System.NotImplementedException)
        {
        }
        return shares;
    }
}
