/*
 * Maps a carrier controller alarm number to a Te-group AlarmKey by choosing one of the condition
 * variants that AlarmParamsFactory holds for that number. GetAlarmKey fetches the variants, keyed
 * by condition name. IsConditionMet then tests each condition against the owner's controller,
 * which it classifies through CarrierTypeInterpreter from the controller type and software version
 * read from the owner. Those two values are cached by the OwnersType and OwnersSoftwareVersion
 * properties. An Unconditional entry or a met condition wins, Otherwise is the fallback, and null
 * means no variant applies.
 */
namespace Valreren.Business.Slaves.ControllerSpecific
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Valreren.Business.Alarms;
  using Valreren.Framework.Business.Interfaces;

  /// <summary>
  /// Interpret carrier controler alarm messages
  /// </summary>
  public class CarrierAlarmInterpreter
  {
    /// <summary>
    /// Reference to owning object
    /// </summary>
    private readonly IControllerSequenceHandlerOwner m_Owner;

    /// <summary>
    /// Cached value of Controller type
    /// </summary>
    private ReeferControllerType  m_ControllerType = ReeferControllerType.NoQuad;

    /// <summary>
    /// Cached value of Controller software version
    /// </summary>
    private string                m_ControllerSoftwareVersion = string.Empty;

    /// <summary>
    /// Instanciation
    /// </summary>
    public CarrierAlarmInterpreter(IControllerSequenceHandlerOwner owner)
    {
      // The owner may be null; the cached properties then keep their defaults and no data point is
      // read.
      m_Owner = owner;
    }

    /// <summary>
    /// Get an AlarmKey for a message, if the message is an alarm message 
    /// and the alarm is supported. Otherwise null is returned.
    /// </summary>
    public AlarmKey GetAlarmKey(int alarmNo)
    {
      int alarmNumber = alarmNo;
      // The dictionary maps condition names to Te alarm numbers; an empty result means the alarm
      // has no Te mapping, so null is returned.
      Dictionary<string, int> teVariants = AlarmParamsFactory.GetConditionVariants(alarmNumber, (int)AlarmGroupEnum.Te);
      if (teVariants.Count == 0)
        return null;

      int teAlarmNumber = -1;
      int otherwise = -1;

      // With a single variant its condition must hold; a lone Unconditional or Otherwise entry
      // passes because IsConditionMet returns true for both.
      if (teVariants.Count == 1)
      {
        string teCondition  = teVariants.Keys.ElementAt(0);
        if (IsConditionMet(teCondition))
          teAlarmNumber = teVariants[teCondition];
        else
          return null;
      }
      else
      {
        // Entries are checked in dictionary enumeration order and the first Unconditional or met
        // condition stops the search, so an Unconditional placed after a matching condition is
        // never reached; Otherwise is only remembered.
        foreach (KeyValuePair<string, int> conditionScenario in teVariants)
        {
          if (conditionScenario.Key.Equals(CarrierAlarmTextConditions.Unconditional.ToString()))
          {
            teAlarmNumber = conditionScenario.Value;
            break;
          }
          else if (conditionScenario.Key.Equals(CarrierAlarmTextConditions.Otherwise.ToString()))
          {
            otherwise = conditionScenario.Value;
          }
          else if (IsConditionMet(conditionScenario.Key))
          {
            teAlarmNumber = conditionScenario.Value;
            break;
          }
        }
      }

      // Example: variants {ML1only: 5, Otherwise: 7} on an ML2 controller; ML1only fails,
      // otherwise becomes 7, so teAlarmNumber goes from -1 to 7.
      if (teAlarmNumber < 0)
        teAlarmNumber = otherwise;

      // Still -1 when nothing matched and there was no Otherwise entry.
      if (teAlarmNumber < 0)
        return null;

      AlarmKey key = new AlarmKey(AlarmGroupEnum.Te, teAlarmNumber);

      return key;
    }

    /// <summary>
    /// Chached access to Controller Type
    /// </summary>
    private ReeferControllerType OwnersType
    {
      get
      {
        // NoQuad and RemoteDisplayUnit count as not yet known, so the owner is queried again on
        // each access; any other type is kept for the life of this instance.
        if ((m_ControllerType == ReeferControllerType.NoQuad || m_ControllerType == ReeferControllerType.RemoteDisplayUnit)
            && m_Owner != null && m_Owner != null)
        {
          object temp = m_Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
          if (temp != null)
            m_ControllerType = (ReeferControllerType)temp;
        }

        return m_ControllerType;
      }
    }

    /// <summary>
    /// Cached access to Controller software version
    /// </summary>
    private string OwnersSoftwareVersion
    {
      get
      {
        // A blank version counts as not yet known and is re-read until the owner supplies a
        // non-blank value.
        if (string.IsNullOrWhiteSpace(m_ControllerSoftwareVersion)
            && m_Owner != null && m_Owner != null)
        {
          object temp = m_Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
          if (temp != null)
            m_ControllerSoftwareVersion = temp.ToString();
        }
        return m_ControllerSoftwareVersion;
      }
    }

    /// <summary>
    /// Base on owner controller type(cached), is the alarm message condition met
    /// </summary>
    private bool IsConditionMet(string condition)
    {
      CarrierAlarmTextConditions conditionEnum;
      try
      {
        // Enum.Parse throws on null or unknown names; the catch turns any such condition into not
        // met.
        conditionEnum = (CarrierAlarmTextConditions)Enum.Parse(typeof(CarrierAlarmTextConditions), condition);
      }
      catch
      {
        return false;
      }

      // The controller is classified once per call, before the switch, even for the cases that
      // need no classification.
      CarrierControllerTypes carrierController = CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion);
      switch (conditionEnum)
      {
        case CarrierAlarmTextConditions.Unconditional:
        case CarrierAlarmTextConditions.Otherwise:
          return true;
        case CarrierAlarmTextConditions.ML1only:
          if (carrierController == CarrierControllerTypes.ML1)
            return true;
          break;
        case CarrierAlarmTextConditions.ML2simML1only:
          if (carrierController == CarrierControllerTypes.ML2sim)
            return true;
          break;
        case CarrierAlarmTextConditions.ML2only:
          if (carrierController == CarrierControllerTypes.ML2)
            return true;
          break;
        case CarrierAlarmTextConditions.ML2orOld2i_3r:
          // Matches ML2, or NaturaLINE whose parsed version is 1 to 5153; for example 5100
          // matches, while 5154 and 0 do not.
          int swVer = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
          if (carrierController == CarrierControllerTypes.ML2 ||
              (carrierController == CarrierControllerTypes.NaturaLINE
              && swVer > 0 && swVer < 5154)
              )
            return true;
          break;
        case CarrierAlarmTextConditions.ML1_ML2only:
          if (carrierController == CarrierControllerTypes.ML1 
              || carrierController == CarrierControllerTypes.ML2
              || carrierController == CarrierControllerTypes.ML2sim
              )
            return true;
          break;
        case CarrierAlarmTextConditions.ML2inclML1sim:
          if (carrierController == CarrierControllerTypes.ML2 
              || carrierController == CarrierControllerTypes.ML2sim
              )
            return true;
          break;
        case CarrierAlarmTextConditions.ML2ionly:
          if (carrierController == CarrierControllerTypes.ML2i)
            return true;
          break;
        case CarrierAlarmTextConditions.ML3only:
          if (carrierController == CarrierControllerTypes.ML3xp)
            return true;
          break;
        case CarrierAlarmTextConditions.ML2i_3only:
          if (carrierController == CarrierControllerTypes.NaturaLINE)
            return true;
          break;
        // These two cases pass the raw type and version to CarrierTypeInterpreter instead of using
        // the derived classification.
        case CarrierAlarmTextConditions.ThinLINE:
          return CarrierTypeInterpreter.IsThinLINE(OwnersType, OwnersSoftwareVersion);
        case CarrierAlarmTextConditions.ElitePrimeLIN:
          return CarrierTypeInterpreter.IsEliteOrPrimeLINE(OwnersType, OwnersSoftwareVersion);
        // Compares the raw ReeferControllerType, unlike ML2i_3only, which compares the derived
        // CarrierControllerTypes.NaturaLINE.
        case CarrierAlarmTextConditions.NaturaLINE:
          if (OwnersType == ReeferControllerType.NaturaLINE)
            return true;
          break;
      }

      // Reached when a case's test fails or the condition has no case of its own.
      return false;
    }
  }
}
