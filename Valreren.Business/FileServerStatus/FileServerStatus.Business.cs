/*
 * Relays file notifications as an event: OnFileTouched wraps the file name and FileEvent in
 * FileChangedEventArgs and raises FileTouched to the current subscribers.
 */
using System;
using Valreren.Foundation;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Interfaces;

namespace Valreren.Business.FileServerStatus
{
    [Serializable]
    [PrimaryClientInterface(typeof(IFileServerStatus))]
    public class FileServerStatus : BusinessObjectBase<FileServerStatus>, IFileServerStatus, IFileServerStatusBusiness
    {
        public FileServerStatus() : base("") { }

        [Propagate(InterfaceType = typeof(IFileServerStatusBusiness))]
        public virtual void OnFileTouched(String fileName, FileEvent fileEvent)
        {
            // With no subscribers no event args are created and nothing is raised.
            if (FileTouched_ != null)
            {
                FileChangedEventArgs fileTouchedEventArgs = new FileChangedEventArgs(fileName, fileEvent);
                FileTouched_(this, fileTouchedEventArgs);
            }
        }

        /// <summary>
        /// Marked NonSerialized, so subscribers are not written with the object.
        /// </summary>
        [NonSerialized]
        private EventHandler<FileChangedEventArgs> FileTouched_;
        public event EventHandler<FileChangedEventArgs> FileTouched
        {
            add { FileTouched_ += value; }
            remove { FileTouched_ -= value; }
        }
    }
}
