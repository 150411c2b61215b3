using System;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// File Server Service interface
  /// ALL this service's interface members are specified here !
  /// </summary>
  public interface IFileServerBroker : IBroker<Valreren.Business.Interfaces.IFileServerStatus>, ICommandable
  {
    bool FileExists(string fileName);
    /// <summary>
    /// Besides the bool result, this overload reports the file's last update time.
    /// </summary>
    bool FileExists(string fileName, out DateTime lastUpdated);
    /// <summary>
    /// The whole file crosses remoting as one byte array, so file size drives memory on both ends.
    /// </summary>
    void StoreFile(string fileName, byte[] fileContents);
    void DeleteFile(string fileName);
    byte[] ReadFile(string fileName);

    string[] FilesInFolder(string folderName, string searchPattern);

    // Allows server configuration test
    void TestSetup();
  }
}
