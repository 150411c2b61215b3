using System;
using Valreren.Business.Interfaces;

namespace Valreren.Business.FileServerStatus
{
    /// <summary>
    /// Lets the file server broker announce a stored, read or deleted file to the clients.
    /// </summary>
    public interface IFileServerStatusBusiness : IFileServerStatus
    {
        void OnFileTouched(String fileName, FileEvent fileEvent);
    }
}
