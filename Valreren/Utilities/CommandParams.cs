using System;

namespace Valreren.Utilities
{
  /// <summary>
  /// Marshall command parameters through this type. Derive from this class as appropriate to create new
  /// command parameter classes.
  /// </summary>
  [Serializable]
  public abstract class CommandParams
  {
    // protected constructor - can only be instantiated from derived classes
    protected CommandParams()
    {
      // do nothing
    }
  }

  /// <summary>
  /// Command Parameters to containe a target container (horizon collection, for instance).
  /// </summary>
  [Serializable]
  public class ContainerCommandParams : CommandParams
  {
    /// <summary>
    /// The Guid and string each identify the target container in their own form and are both sent
    /// along.
    /// </summary>
    private Guid m_TargetContainerKey;
    private string m_TargetContainerID;

    /// <summary>
    /// Command Parameter object for passing a target container key
    /// </summary>
    /// <param name="targetContainerKey">The key for the container to be acted upon.</param>
    /// <param name="targetContID">The container ID (note, necessary for pulling data from master)</param>
    public ContainerCommandParams(Guid targetContainerKey, string targetContID)
    {
      m_TargetContainerKey = targetContainerKey;
      m_TargetContainerID = targetContID;
    }

    /// <summary>
    /// The target container key.
    /// </summary>
    public Guid TargetContainerGuid
    {
      get { return m_TargetContainerKey; }
    }

    /// <summary>
    /// The target container name as a string
    /// </summary>
    public string TargetContainerID
    {
      get { return m_TargetContainerID; }
    }
  }

  /// <summary>
  /// Command Parameters to containe a target container (horizon collection, for instance) and bool params 
  /// deciding if we include the container/regions in the container.
  /// </summary>
  [Serializable]
  public class BackupCommandParams : CommandParams
  {
    /// <summary>
    /// The list is stored by reference, so later changes by the caller show up in this object until
    /// it is serialized.
    /// </summary>
    public BackupCommandParams(System.Collections.Generic.List<int> includedChunks)
    {
      this.IncludedChunks = includedChunks;
    }

    /// <summary>
    /// The setter is public, so the chunk list can be replaced or set to null after construction.
    /// </summary>
    public System.Collections.Generic.List<int> IncludedChunks { get; set; }
    
  }
}
