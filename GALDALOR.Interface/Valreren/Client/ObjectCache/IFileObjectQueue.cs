using System;
using System.Collections.Generic;
using GALDALOR.Interface.Valreren.Client.DataObjects;

namespace GALDALOR.Interface.Valreren.Client.ObjectCache
{
    /// <summary>
    /// Result types of handing the object
    /// </summary>
    public enum HandleObjectResult
    {
        /// <summary>
        /// Handle was successfull
        /// </summary>
        Success,

        /// <summary>
        /// Handle failed - just retry
        /// </summary>
        Retry,

        /// <summary>
        /// Handle failed, serious error have happened - try deleting the
        /// requested file and try again.
        /// </summary>
        Error,

        /// <summary>
        /// Handle failed, object is not valid, delete it and continue.
        /// </summary>
        ErrorDelete,
    }

    /// <summary>
    /// Interface for object objects in the queue
    /// </summary>
    public interface IFileObjectQueue
    {
        /// <summary>
        /// Retrieves the path to the SELTEVIA folder
        /// </summary>
        /// <returns>Path to SELTEVIA folder</returns>
        string GetFilePath();

        /// <summary>
        /// Retrieves the valid object types for this queue
        /// </summary>
        /// <returns>List of types</returns>
        IList<Type> GetQueueObjectTypes();

        /// <summary>
        /// Handles the object
        /// </summary>
        /// <param name="object">Object to handle</param>
        /// <returns>Whether to done, retry or return</returns>
        HandleObjectResult HandleObject(object @object);
    }
}
