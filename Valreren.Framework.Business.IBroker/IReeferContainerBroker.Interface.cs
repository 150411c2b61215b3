using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using Valreren.Domain.DataInterChange.RDCcommon;
using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Besides the generic broker members, the container broker also serves IRDCServer.
  /// </summary>
  public interface IReeferContainerBroker : IBroker<IReeferContainer>, ICommandable, IRDCServer
  {
    #region RemoveItem
    void RemoveItem(Guid id);
    #endregion

    #region HandleLoadData
    /// <summary>
    /// Send the contents of a load datafile to the server, 
    /// where the containers will be added to the collection
    /// </summary>
    /// <returns>LoadDataImportErrors</returns>
    string HandleLoadData(byte[] rawLoadData, string fileName,
      LoadDataImportStrictnesses strictness,
      LoadDataImportLocationRequirements locationRequirement,
      LoadDataImportBadSetpointResults badSetpointResult,
      LoadDataImportErrorAlarmSettings importErrorAlarmSetting,
      string requesterID);

    #endregion

    #region CheckPeriodicLoadSetting
    void CheckPeriodicLoadSetting();
    #endregion

    #region VerifyLoadDataPath
    bool VerifyLoadDataPath(string path);
    #endregion

	  #region DeleteContainers
    /// <summary>
    /// The default for markForAutodeletionIfStillOnline is compiled into each calling assembly.
    /// Changing it here does not affect callers until they are rebuilt. Only this string-ID
    /// overload has it.
    /// </summary>
    ContainerDeleteResult DeleteContainers(List<string> toBeDeleted, bool force, bool markForAutodeletionIfStillOnline=false);
    /// <summary>
    /// Guid overload without the autodeletion option. Both overloads report per-container failures
    /// in ContainerDeleteResult.
    /// </summary>
    ContainerDeleteResult DeleteContainers(List<Guid> toBeDeleted, bool force);
    #endregion

    #region MarkContainerSpecial
    /// <summary>
    /// One isSpecial value applies to every listed ID. IDs are container ID strings, not Guids.
    /// </summary>
    int MarkContainerSpecial(List<string> ContIDs, bool isSpecial);
    #endregion

    #region UpdateUserAlarm
    /// <summary>
    /// The container is identified by Guid here, but by container ID string in UpdateRDCAlarm.
    /// </summary>
    bool UpdateUserAlarm(bool inAlarm, string desc, Guid cont, int autoDisappearDelay, bool autoAck, bool autoDisappAtAck, string user);
    #endregion

    #region UpdateRDCAlarm
    /// <summary>
    /// Two overloads: one describes the alarm with free text, the other with an AlarmKey.
    /// </summary>
    bool UpdateRDCAlarm(bool inAlarm, string desc, string containerID);
    bool UpdateRDCAlarm(bool inAlarm, AlarmKey key, string containerID);
    #endregion
    
    #region ObtainContainerListNames
    List<string> GetContainerNamesHavingLogFiles(bool doIncludeCurrentLogs, bool doIncludeArchivedLogs, string contIDMask);
    List<string> GetFileNamesOfArchivedFiles(string contName);
    #endregion

    #region GetActiveXMLLog
    /// <summary>
    /// The whole log comes back as one XML string in a single remoting call.
    /// </summary>
    string GetActiveXMLLog(string whichContainer);
    #endregion

    #region GetArchivedXMLLog
    string GetArchivedXMLLog(string whichLogFile);
    #endregion

    #region Test hourly logging
    bool TestHourlyLogging(); // simulates a n00
    #endregion

    #region TogglePLSWindow
    void TogglePLSWindow();
    #endregion

    #region Terminal Services handling
    void TerminalServer_SetSettings();
    #endregion

    #region Reload all from planning system
    void ReloadAllDataFromPlanningSystem();
    void SendAllDataToPlanningSystem();
    #endregion

    #region Supporting Selected Equipment data in details panel
    /// <summary>
    /// Returns SelectedEquipmentData built from a container ID string.
    /// </summary>
    SelectedEquipmentData GetEquipmentData(string containerID);
    IContainerSupport GetControllerSupportInfo();
    #endregion

    #region Supporting deviation window, change container values as part of a batch
    /// <summary>
    /// Updates the serverside IIOchannel to reflect a change done on the dataset resulting in an update event being fired.
    /// </summary>
    /// <param name="whichContainer">The container holding the ioChannel</param>
    /// <param name="whichDataPoint">Describes the data item</param>
    /// <param name="newValue">What the new value should be</param>
    /// <param name="origin">WHich update method was apparanetly used to change the value, for locking purposes</param>
    /// <param name="lastUpdated">For referencing the ioChannel (preferably not needed)</param>
    /// <param name="ErrorReasonSource">true if rejected for serverside reason, false if not</param>
    bool SetContainerDataPoint(Guid whichContainer, ContainerDataPoint whichDataPoint, string newValue, UpdateSource origin, DoubleTime lastUpdated, ref bool ErrorReasonSource);
    #endregion

    #region ToggleDataSimulation
    /// <summary>
    /// Flip flops between data simulation true/false
    /// </summary>
    bool ToggleDataSimulation();
    #endregion

    #region ToggleAlarmSimulation
    /// <summary>
    /// Flip flops between alarm simulation true/false
    /// </summary>
    bool ToggleAlarmSimulation();
    #endregion

    #region TogglePlugLimitingTest
    bool TogglePlugLimitingTest();
    #endregion

    #region EnableLGPRS
    /// <summary>
    /// This method exist because the lgprs must be enabled at runtime (not file setting), however, if the GUI has been running,
    /// the objectcache is already created and banks up rpc 'Update's, that are never processed. So we need this backdoor to that broker
    /// to force that action after the Enabled flag has been set by this method
    /// </summary>
    void EnableLGPRS();
    #endregion

    #region ResetCommunicationStatistics
    /// <summary>
    /// Takes a list of container ID strings, so one call covers several containers.
    /// </summary>
    bool ResetCommunicationStatistics(List<string> containerIDs);
    #endregion

    #region Debug mode stuff
    /// <summary>
    /// Paired entry and exit calls.
    /// </summary>
    void EnterDebugMode();
    void ExitDebugMode();
    #endregion

    #region MasterControllerOperations

    /// <summary>
    /// Sends a Readstationstatus            - 2
    /// Sets the online and masterdetection flags
    /// asyncronized. sets onlinestatus: 0x01
    /// </summary>
    /// <param name="containerID">the serial for one of the units on the master controller</param>
    /// <param name="networkNo">NetworkNo of the master controller</param>
    /// <param name="nodeNo">NodeNo of the master controller</param>
    void PollSlave(string containerID, byte networkNo, byte nodeNo);

    /// <summary>
    /// Sends a Deletestation            - 2
    /// Sets offline deletable status, asyncronized
    /// sets deletable flag and offline deletable status: 0x06
    /// </summary>
    void DeleteSlaveFromMaster(string containerID, byte networkNo, byte nodeNo);

    #endregion 

    void KillAndRestartPLS(); 
  }
}
