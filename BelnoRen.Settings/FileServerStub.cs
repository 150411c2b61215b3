/*
 * Implements IFileServerBroker without touching any storage. Every query reports nothing: no file
 * exists, reads and folder listings are empty, and lookups return null or empty collections.
 * Stores and deletes are ignored, and every command call comes back with CommandStatus.Error. The
 * only state it keeps is the ReadyForClientConnect flag, which holds whatever was last assigned.
 */
using System;
using System.Collections.Generic;
using Valreren.Framework.Business.IBroker;
using System.Collections;
using Valreren.Business.Interfaces;
using Valreren.Utilities;


namespace BelnoRen.Settings
{
    public class FileServerStub : IFileServerBroker
    {

        #region IFileServerBroker Members

        /// <summary>
        /// Always false, so callers treat every file name as absent.
        /// </summary>
        public bool FileExists(string fileName)
        {
            return false;
        }

        /// <summary>
        /// lastUpdated must be assigned before an out method returns, so it gets DateTime.MinValue
        /// alongside the false result.
        /// </summary>
        public bool FileExists(string fileName, out DateTime lastUpdated)
        {
            lastUpdated = DateTime.MinValue;
            return false;
        }

        public void OnShutDown()
        {
        }

        public void StoreFile(string fileName, byte[] fileContents)
        {
        }

        public void DeleteFile(string fileName)
        {
        }

        /// <summary>
        /// Returns an empty array rather than null, so callers can read Length or loop without a
        /// null check.
        /// </summary>
        public byte[] ReadFile(string fileName)
        {
            return new byte[0];
        }

        /// <summary>
        /// Empty for any folder or pattern, never null.
        /// </summary>
        public string[] FilesInFolder(string folderName, string searchPattern)
        {
            return new string[0];
        }

        #endregion

        #region IBroker<IFileServerStatus> Members

        /// <summary>
        /// A fresh empty list on each call, so a caller adding to it changes nothing here.
        /// </summary>
        public IEnumerable<IFileServerStatus> GetAll()
        {
            return new List<IFileServerStatus>();
        }

        public System.Collections.IEnumerable GetAllAsUnknown()
        {
            return new ArrayList();
        }

        public void PersistToFile()
        {
        }

        #endregion

        #region IBrokerBase Members

        /// <summary>
        /// Defaults to false until set; nothing in this class changes it.
        /// </summary>
        private bool m_readyforclientconnect;

        public void AllBrokersCreated()
        {
        }

        public bool ReadyForClientConnect
        {
            get
            {
                return m_readyforclientconnect;
            }
            set
            {
                m_readyforclientconnect = value;
            }
        }

        #endregion

        #region IRepository<IFileServerStatus> Members

        /// <summary>
        /// Returns null for every id, including Guid.Empty.
        /// </summary>
        public IFileServerStatus GetByID(Guid id)
        {
            return null;
        }

        #endregion

        #region IInitializable Members

        public void Initialize()
        {
        }

        #endregion

        #region ICommandable Members

        /// <summary>
        /// PerformCommand, CancelCommand and PollActionState all build their result from
        /// Guid.Empty, CommandStatus.Error and an empty string, whatever they are given.
        /// </summary>
        public CommandResult PerformCommand(CommandRequest commandRequest)
        {
            return new CommandResult(Guid.Empty, CommandStatus.Error, "");
        }

        public CommandResult CancelCommand(Guid commandHandle)
        {
            return new CommandResult(Guid.Empty, CommandStatus.Error, "");
        }

        public CommandResult PollActionState(Guid commandHandle)
        {
            return new CommandResult(Guid.Empty, CommandStatus.Error, "");
        }

        #endregion

        #region ITestControl Members

        public void TestSetup()
        {
        }

        #endregion
    }
}
