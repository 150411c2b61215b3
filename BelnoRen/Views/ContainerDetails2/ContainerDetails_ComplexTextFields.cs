/*
 * View models for the rows of a container details screen. Each row holds a description, a value
 * text, an optional unit and bracket, a value color and editability, each with a reason text, and
 * raises PropertyChanged only when a property actually changes. An abstract base holds this
 * observable state and no-op hooks. Subclasses bind to one container data point, or to an
 * actual/expected pair, read from IReeferContainer. They refresh from it, check user text in
 * IsValid and apply accepted text in ActivateValue through brokers on the main view.
 * SetupTextFieldLogicalView must run before SetupViewObject, IsValid or ActivateValue on
 * subclasses that reach mainLogicalView.
 */
namespace BelnoRen.Views.ContainerDetails2
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using System.ComponentModel;
   using System.Xml.Serialization;
   using System.Drawing;

   using Valreren.Framework.Business;
   using Valreren.Framework.Business.Interfaces;
   using Valreren.Framework.Business.IBroker;

   using Valreren.Translation;

   using Valreren.Domain.TechnicalServices.ActionsGeneral;
   using Valreren.Domain.TechnicalServices.RcEventLog;


   /// <summary>
   /// Shared observable state for one text-field row. Every setter compares the old and new value
   /// first, so assigning an unchanged value raises no PropertyChanged event.
   /// </summary>
   public abstract class ComplexTextFieldLogicalView: INotifyPropertyChanged
   {
      /// <summary>
      /// Each t_ constant is the exact name of its property and is what gets passed to
      /// PropertyChanged, so a renamed property needs its constant renamed too.
      /// </summary>
      public const string t_Description = "Description";
      private string m_Description = "" ;
      public string Description
      {
         get { return m_Description ; }
         set
         {
            if(m_Description != value)
            {
               m_Description = value ;
               NotifyPropertyChanged(t_Description) ;
            }
         }
      }

      public const string t_DescriptionEnabled = "DescriptionEnabled";
      private bool m_DescriptionEnabled = true ;
      public bool DescriptionEnabled
      {
         get { return m_DescriptionEnabled ; }
         set
         {
            if(m_DescriptionEnabled != value)
            {
               m_DescriptionEnabled = value ;
               NotifyPropertyChanged(t_DescriptionEnabled) ;
            }
         }
      }

      public const string t_AdditionalTooltip = "AdditionalTooltip";
      private string m_AdditionalTooltip = "" ;
      public string AdditionalTooltip
      {
         get { return m_AdditionalTooltip ; }
         set
         {
            if(m_AdditionalTooltip != value)
            {
               m_AdditionalTooltip = value ;
               NotifyPropertyChanged(t_AdditionalTooltip) ;
            }
         }
      }


      public const string t_BracketVisible = "BracketVisible";
      private bool m_BracketVisible = false ;
      public bool BracketVisible
      {
         get { return m_BracketVisible ; }
         set
         {
            if(m_BracketVisible != value)
            {
               m_BracketVisible = value ;
               NotifyPropertyChanged(t_BracketVisible) ;
            }
         }
      }

      public const string t_BracketContents = "BracketContents";
      private string m_BracketContents = "" ;
      public string BracketContents
      {
         get { return m_BracketContents ; }
         set
         {
            if(m_BracketContents != value)
            {
               m_BracketContents = value ;
               NotifyPropertyChanged(t_BracketContents) ;
            }
         }
      }


      public const string t_ValueReading = "ValueReading";
      private string m_ValueReading = "" ;
      public string ValueReading
      {
         get { return m_ValueReading ; }
         set
         {
            if(m_ValueReading != value)
            {
               m_ValueReading = value ;
               NotifyPropertyChanged(t_ValueReading) ;
            }
         }
      }

      public const string t_UnitOfMeasure = "UnitOfMeasure";
      private string m_UnitOfMeasure = "" ;
      public string UnitOfMeasure
      {
         get { return m_UnitOfMeasure ; }
         set
         {
            if(m_UnitOfMeasure != value)
            {
               m_UnitOfMeasure = value ;
               NotifyPropertyChanged(t_UnitOfMeasure) ;
            }
         }
      }


      public const string t_UnitVisible = "UnitVisible";
      private bool m_UnitVisible = false ;
      public bool UnitVisible
      {
         get { return m_UnitVisible ; }
         set
         {
            if(m_UnitVisible != value)
            {
               m_UnitVisible = value ;
               NotifyPropertyChanged(t_UnitVisible) ;
            }
         }
      }


      public const string t_ValueColor = "ValueColor";
      /// <summary>
      /// System.Drawing.Color, starting black. The dual-setpoint view switches it to red when
      /// actual and expected setpoints drift apart.
      /// </summary>
      private Color m_ValueColor = System.Drawing.Color.Black ;
      public Color ValueColor
      {
         get { return m_ValueColor ; }
         set
         {
            if(m_ValueColor != value)
            {
               m_ValueColor = value ;
               NotifyPropertyChanged(t_ValueColor) ;
            }
         }
      }

      /// <summary>
      /// Explains a non-black ValueColor. It is set to empty whenever the color goes back to black.
      /// </summary>
      public const string t_ValueNotBlackReason = "ValueNotBlackReason";
      private string m_ValueNotBlackReason = "" ;
      public string ValueNotBlackReason
      {
         get { return m_ValueNotBlackReason ; }
         set
         {
            if(m_ValueNotBlackReason != value)
            {
               m_ValueNotBlackReason = value ;
               NotifyPropertyChanged(t_ValueNotBlackReason) ;
            }
         }
      }


      /// <summary>
      /// Defaults to false, so a row is read-only until a subclass refresh decides otherwise.
      /// </summary>
      public const string t_ValueEditable = "ValueEditable";
      private bool m_ValueEditable = false ;
      public bool ValueEditable
      {
         get { return m_ValueEditable ; }
         set
         {
            if(m_ValueEditable != value)
            {
               m_ValueEditable = value ;
               NotifyPropertyChanged(t_ValueEditable) ;
            }
         }
      }

      public const string t_ValueNotEditableReason = "ValueNotEditableReason";
      private string m_ValueNotEditableReason = "" ;
      public string ValueNotEditableReason
      {
         get { return m_ValueNotEditableReason ; }
         set
         {
            if(m_ValueNotEditableReason != value)
            {
               m_ValueNotEditableReason = value ;
               NotifyPropertyChanged(t_ValueNotEditableReason) ;
            }
         }
      }


      public const string t_ValidationDescription = "ValidationDescription";
      private string m_ValidationDescription = "" ;
      public string ValidationDescription
      {
         get { return m_ValidationDescription ; }
         set
         {
            if(m_ValidationDescription != value)
            {
               m_ValidationDescription = value ;
               NotifyPropertyChanged(t_ValidationDescription) ;
            }
         }
      }

      /// <summary>
      /// Holds a RcUserActionIDs value as an int. ComplexLoaddataDatapointLogicalView.ActivateValue
      /// casts it back to tag its event-log entry.
      /// </summary>
      public const string t_ActionID = "ActionID";
      private int m_ActionID = 0 ;
      public int ActionID
      {
         get { return m_ActionID ; }
         set
         {
            if(m_ActionID != value)
            {
               m_ActionID = value ;
               NotifyPropertyChanged(t_ActionID) ;
            }
         }
      }

      public const string t_DemoMode = "DemoMode";
      private bool m_DemoMode = false ;
      /// <summary>
      /// Read-only, with no setter and no notification. Only SetupTextFieldLogicalView writes the
      /// field.
      /// </summary>
      public bool DemoMode
      {
         get { return m_DemoMode ; }
      }


      public event PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// Does nothing when no handler is attached.
      /// </summary>
      protected void NotifyPropertyChanged(String info)
      {
          if (PropertyChanged != null)
              PropertyChanged(this, new PropertyChangedEventArgs(info));
      }

      /// <summary>
      /// The screen-level view that supplies the brokers, the container, the settings and the
      /// monitor form used by the subclasses. It stays null until SetupTextFieldLogicalView runs.
      /// </summary>
      protected ContainerDetailsLogicalView mainLogicalView ;
      /// <summary>
      /// Writes the fields directly, bypassing the setters, so no change events fire for ActionID
      /// or DemoMode. It then calls the possibly overridden SetValidationDescription, which may
      /// read subclass state such as MaxNoOfChar.
      /// </summary>
      public void SetupTextFieldLogicalView(int actionID, ContainerDetailsLogicalView cdlv, bool demoMode)
      {
         m_ActionID = actionID ;
         mainLogicalView= cdlv ;
         m_DemoMode = demoMode ;
         SetValidationDescription() ;
      }

      public ComplexTextFieldLogicalView()
      {
      }

      /// <summary>
      /// The base accepts any text, which matches the default validation description.
      /// </summary>
      public virtual bool IsValid(string NewValue)
      {
         return true ;
      }

      /// <summary>
      /// Returning false tells the caller that the new value was not applied.
      /// </summary>
      public virtual bool ActivateValue(string NewValue)
      {
         return false ;
      }

      public virtual void UpdateMyValue(ContainerDataPoint changed_dp)
      {
      }


      public virtual string GetValueNotEditableReason()
      {
         return "" ;
      }

      public virtual void SetValidationDescription()
      {
         // The default text is translated on every call, so a later call picks up the current
         // translation.
         ValidationDescription = Translator.Translate("No validation is performed - any input is valid.") ;
      }

      /// <summary>
      /// Blanks the value and disables both description and editing. Unit, bracket, color and
      /// tooltip keep their current values.
      /// </summary>
      public virtual void NeutralizeField()
      {
         DescriptionEnabled = false ;
         ValueEditable = false ;
         ValueReading = "" ;
      }
   }





   /// <summary>
   /// Shows the value of a single container data point and never lets the user edit it.
   /// </summary>
   public class ComplexReadonlyDatapointLogicalView : ComplexTextFieldLogicalView
   {
      private IDataPoint  m_DataPointObj = null ;
      public IDataPoint MyDataPointObj
      {
         get { return m_DataPointObj ; }
         // The setter is protected so that the dual-setpoint subclass can retry a lookup that
         // failed at setup.
         protected set
         {
            m_DataPointObj = value ;
         }
      }

      private ContainerDataPoint m_DataPoint ;
      public ContainerDataPoint MyDataPoint
      {
         get{ return m_DataPoint ; }
      }

      /// <summary>
      /// The data point object may come back null. SafeSetValue then shows an empty value instead
      /// of failing. UpdateMeTotally is virtual, so subclasses take over the refresh from here.
      /// </summary>
      public void SetupViewObject(ContainerDataPoint dp, IReeferContainer cont)
      {
         m_DataPoint = dp ;

         m_DataPointObj = cont.GetDataPoint(dp) ;

         UpdateMeTotally();
      }

      public virtual void UpdateMeTotally()
      {
         DescriptionEnabled = true ;

         ValueEditable = false ;
         ValueNotEditableReason = "" ;

         SafeSetValue() ;
      }

      /// <summary>
      /// A missing data point object gives an empty string rather than the previous reading.
      /// </summary>
      private void SafeSetValue()
      {
         if(MyDataPointObj != null)
         {
            ValueReading = MyDataPointObj.ValueString ;
         }
         else
         {
            ValueReading = "" ;
         }
      }

      /// <summary>
      /// Filters change notifications by data point. Only the value text is refreshed here;
      /// editability and reasons are left as they are.
      /// </summary>
      public override void UpdateMyValue(ContainerDataPoint changed_dp) 
      {
         if( changed_dp == MyDataPoint)
         {
            SafeSetValue() ;
         }
      }

      public override void SetValidationDescription()
      {
         // Empty, because this row takes no input.
         ValidationDescription = "" ;
      }
   }





   /// <summary>
   /// An editable load-data field. Input can be limited in length, and accepted text is logged as a
   /// user event and written to the container through the reefer broker.
   /// </summary>
   public class ComplexLoaddataDatapointLogicalView : ComplexReadonlyDatapointLogicalView
   {
      public const String t_MaxNoOfChar = "MaxNoOfChar";
      /// <summary>
      /// Zero means there is no length limit.
      /// </summary>
      private int m_MaxNoOfChar = 0;
      public int MaxNoOfChar
      {
         get { return m_MaxNoOfChar; }
         set
         {
            if (m_MaxNoOfChar != value)
            {
               m_MaxNoOfChar = value;
               // The validation text is rebuilt before the change event, so listeners that read
               // ValidationDescription on MaxNoOfChar see the new text.
               SetValidationDescription();
               NotifyPropertyChanged(t_MaxNoOfChar);
            }
         }
      }


      /// <summary>
      /// Example: with MaxNoOfChar 5, "ABCDEF" (length 6) fails and "ABCDE" passes. When a limit is
      /// set, NewValue must be non-null because its Length is read.
      /// </summary>
      public override bool IsValid(string NewValue) 
      {
         if(m_MaxNoOfChar > 0)
         {
            if(NewValue.Length > m_MaxNoOfChar)
               return false ;
         }

         return true ;
      }

      public override void SetValidationDescription()
      {
         // Example: a limit of 20 gives the translated prefix followed by "20". A limit of 0 falls
         // back to the default "any input is valid" text.
         if(m_MaxNoOfChar == 0)
            ValidationDescription = Translator.Translate("No validation is performed - any input is valid.") ;
         else
          ValidationDescription = Translator.Translate("Select a string with maximum length = ") + m_MaxNoOfChar.ToString() ;
       }

       /// <summary>
       /// Returns false without doing anything when there is no data point object. Otherwise it
       /// first submits the event-log entry, carrying the new text and the currently shown
       /// ValueReading, and then asks the broker to set the data point.
       /// </summary>
       public override bool ActivateValue(string NewValue)
       {
          if(MyDataPointObj == null)
             return false ;

          // Submit event log entry.
          string loc_for_log = mainLogicalView.RcEvLogBroker.GetLocationForEvent( mainLogicalView.MyContainer );
          // For the location data point the logged location is the newly entered text, not the
          // location the event-log broker derives for the container.
          if(MyDataPoint == ContainerDataPoint.Generic_LoadData_Location)
             loc_for_log = NewValue ;

          RcGeneralEvent rgEvent = new RcGeneralEvent(
             (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), ActionID), 
             NewValue, ValueReading, "", mainLogicalView.MyContainer.Id, mainLogicalView.MyContainer.ContainerID, 
             loc_for_log, Valreren.Foundation.UserAuthenticationMonitor.UserAuthenticationMonitor.CurrentUser.UserID);
          mainLogicalView.RcEvLogBroker.RcSubmitEvent(rgEvent) ;

          // Issue command to Broker to change DP.
          bool isChanged = false ;

          // The change is sent as a user update stamped with the current time. UpdateMeTotally
          // uses a user source to keep the field editable.
          mainLogicalView.ReeferBroker.SetContainerDataPoint(mainLogicalView.MyContainer.Id, MyDataPoint, NewValue, 
              UpdateSource.User, DoubleTime.Now, ref isChanged); 

          // True means the change request was issued to the broker.
          return true ;
       }

      /// <summary>
      /// The field is editable when its last update came from the user, or always when it is the
      /// location point. Values from any other source are locked with the planning-system reason.
      /// With no data point object, the row shows empty and is marked editable.
      /// </summary>
      public override void UpdateMeTotally()
      {
         DescriptionEnabled = true ;

         if(MyDataPointObj != null)
         {
            ValueReading = MyDataPointObj.ValueString ;

            if(MyDataPointObj.LastUpdateSource == UpdateSource.User || MyDataPoint == ContainerDataPoint.Generic_LoadData_Location)
            {
               ValueEditable = true ;
               ValueNotEditableReason = "" ;
            }
            else
            {
               ValueEditable = false ;
               ValueNotEditableReason = GetValueNotEditableReason() ;
            }
         }
         else
         {
            ValueReading = "" ;
            ValueEditable = true ;
            ValueNotEditableReason = "" ;
         }
      }

      /// <summary>
      /// Two translated lines, joined by a newline and indentation.
      /// </summary>
      public override string GetValueNotEditableReason()
      {
         return 
            Translator.Translate("This data field was informed by Planning System.") + "\n     " +
            Translator.Translate("To change, please edit at Planning System.") ;
      }
   }




   /// <summary>
   /// A load-data field whose input must name a location in the container plan that is both valid
   /// and vacant. Logging and applying are inherited.
   /// </summary>
   public class ComplexLocationLogicalView : ComplexLoaddataDatapointLogicalView
   {
       /// <summary>
       /// Ignores MaxNoOfChar entirely and asks the monitor form's container plan, so
       /// mainLogicalView must already be set.
       /// </summary>
       public override bool IsValid(string NewValue)
       {
          if (!mainLogicalView.BaseMonitorForm.TheContainerPlan.IsLocationValidAndVacant(NewValue))
             return false;

          return true;
       }

      /// <summary>
      /// A fixed text. The MaxNoOfChar setter calls this override, so changing the limit leaves the
      /// description unchanged.
      /// </summary>
      public override void SetValidationDescription()
      {
          ValidationDescription = Translator.Translate("A vacant location found in the Container Plan must be entered.");
      }
   }





   /// <summary>
   /// Shows a setpoint from an actual data point, with an expected data point (E) as fallback and
   /// as a comparison value. ActivateValue is disabled here, so only subclasses can apply input.
   /// </summary>
   public class ComplexOperationDualDPLogicalView : ComplexLoaddataDatapointLogicalView
   {
      private IDataPoint  m_DataPointObjE = null ;
      public IDataPoint MyDataPointObjE
      {
         get { return m_DataPointObjE ; }
      }

      private ContainerDataPoint m_DataPointE ;
      public ContainerDataPoint MyDataPointE
      {
         get{ return m_DataPointE ; }
      }

      private IReeferContainer m_Cont = null ;
      /// <summary>
      /// The container and the expected point are stored before the base SetupViewObject runs,
      /// because that call triggers UpdateMeTotally, which reads m_Cont and m_DataPointE. In the
      /// reverse order, a missing actual point would be looked up on a null container.
      /// </summary>
      public void SetupViewObject(ContainerDataPoint dp, ContainerDataPoint dpE, IReeferContainer cont)
      {
         m_Cont = cont ;
         m_DataPointE = dpE ;
         m_DataPointObjE = cont.GetDataPoint(dpE) ;

         SetupViewObject(dp, cont) ;
      }


      public override bool ActivateValue(string NewValue)
      {
         return false ;
      }


      /// <summary>
      /// Rebuilds the tooltip from its two fixed lines on every call, then takes one of three
      /// branches. The first shows the actual setpoint when it is OK, the second falls back to an
      /// OK expected setpoint, and the third handles neither being known.
      /// </summary>
      public override void UpdateMeTotally()
      {
         bool ItIsVent = false ;

         DescriptionEnabled = true ;
         UnitVisible = false ;

         // Retries lookups that returned null at setup, so a point that appears later is picked up
         // on the next refresh.
         if(MyDataPointObj == null)
            MyDataPointObj = m_Cont.GetDataPoint(MyDataPoint) ;

         if(m_DataPointObjE == null)
            m_DataPointObjE = m_Cont.GetDataPoint(m_DataPointE) ;

         AdditionalTooltip = Translator.Translate("Shows actual setpoint if known,") + "\n" +  
            Translator.Translate("otherwise expected setpoint, marked by (E).") + "\n     " ;

         if(!ItIsVent)
         {
            // The actual setpoint is preferred whenever its state is ErrorState.OK; only
            // otherwise does the expected (E) value stand in, marked by the bracket.
            if(MyDataPointObj != null && MyDataPointObj.State == ErrorState.OK)
            {
               BracketVisible = false ;
               ValueReading =  MyDataPointObj.ValueNoUnitString ;

               // See what control is broker connected to.
               ReeferControllerType cit = ReeferControllerType.Qube3 ;
               // When the controller type value is null, the Qube3 default stays in place. Its
               // enum name is the key later passed to ControllerSupport.Supports.
               object cit_obj = m_Cont.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType) ;
               if(cit_obj != null)
                  cit = (ReeferControllerType)cit_obj ;

               string s_controller_interface_type = cit.ToString() ;

               // Set what better support is necessary.
               ContainerAction cact = ContainerAction.ChangeSetpoint ;
               // True when the last change came from remote operation, either live or in demo.
               bool user_air_mode = MyDataPointObj.LastUpdateSource == UpdateSource.RemoteOperation || 
                  MyDataPointObj.LastUpdateSource == UpdateSource.DemoRO ;

               // Maps the data point to the action whose support is checked. The temperature
               // setpoint keeps the default ChangeSetpoint. Any data point other than the five
               // listed throws NotImplementedException whenever the actual setpoint is OK.
               switch(MyDataPoint)
               {
                  case ContainerDataPoint.Generic_Setpoint_Temperature:
                     break ;

                  case ContainerDataPoint.ROTempSP:
                     cact = ContainerAction.ChangeSetpoint ;
                     break ;

                  case ContainerDataPoint.Generic_Setpoint_CO2:
                     cact = ContainerAction.ChangeCO2Setpoint ;
                     break ;

                  case ContainerDataPoint.Generic_Setpoint_O2:
                     cact = ContainerAction.ChangeO2Setpoint ;
                     break ;

                  case ContainerDataPoint.Generic_Setpoint_Humidity:
                     cact = ContainerAction.ChangeHumSetpoint ;
                     break ;


                  default:
                     throw new NotImplementedException("New setpoint datapoint " +MyDataPoint.ToString()+ " not implemented") ;
               }

               if(user_air_mode)
               {
                  // Editing needs demo mode or remote operations enabled on the main view, and
                  // also controller support for the chosen action.
                  ValueEditable = 
                     (mainLogicalView.DemoMode || mainLogicalView.RemoteOperationsEnabled) &&
                     mainLogicalView.ControllerSupport.Supports(s_controller_interface_type, cact);

                  if(ValueEditable)
                     ValueNotEditableReason = "" ;
                  else
                     ValueNotEditableReason = Translator.Translate("The controller type ") + s_controller_interface_type +  "\n     " + 
                        Translator.Translate("does not support this setpoint change")  + ",\n     " + 
                        Translator.Translate("or Remote Operations are not licensed") ;
               }
               else
               {
                  // If we had Remote Operation connection, the denominated status would be "User", because "DemoRO" would appear.
                  ValueEditable = false ;
                  // The reason names the source of the last update. Sources other than RDC and an
                  // external system get the generic error text.
                  if(MyDataPointObj.LastUpdateSource == UpdateSource.RDC)
                     ValueNotEditableReason = Translator.Translate("The setpoint is recorded by RDC.");
                  else if(MyDataPointObj.LastUpdateSource == UpdateSource.ExternalSystem)
                     ValueNotEditableReason = Translator.Translate("The setpoint is recorded by an external system.");
                  else
                     ValueNotEditableReason = Translator.Translate("Error: Setpoint change operation was not defined.");
               }


               UnitOfMeasure = MyDataPointObj.UnitString ;
               // A unit that is empty or only whitespace hides the unit label.
               UnitVisible = UnitOfMeasure.Trim() != "" ;

               AdditionalTooltip +=  Translator.Translate("Actual setpoint : ") +
                  MyDataPointObj.ValueString + "\n     " + Translator.Translate("Expected setpoint : ");

               // The comparison runs only when the expected point also exists and is in
               // ErrorState.OK; otherwise the color and its reason keep whatever an earlier update
               // set.
               if(MyDataPointObjE != null && MyDataPointObjE.State == ErrorState.OK)
               {
                  AdditionalTooltip += MyDataPointObjE.ValueString ;

                  // Both values are parsed from their ObjectValue text. Example: with SP 5.0, SPE
                  // 2.0 and SetpointDelta 2, |3| > 2 turns the value red. A difference of exactly
                  // 2 stays black.
                  float SP = float.Parse(MyDataPointObj.ObjectValue.ToString()) ;
                  float SPE = float.Parse(MyDataPointObjE.ObjectValue.ToString()) ;
                  if(Math.Abs(SP - SPE) > mainLogicalView.SettingsObj.AlarmOptions.SetpointDelta)
                  {
                     ValueColor = System.Drawing.Color.Red ;
                     ValueNotBlackReason = Translator.Translate("Actual and expected setpoints differ by more than ") + 
                        mainLogicalView.SettingsObj.AlarmOptions.SetpointDelta.ToString() ;
                  }
                  else
                  {
                     ValueColor = System.Drawing.Color.Black ;
                     ValueNotBlackReason = "" ;
                  }
               }
               else
                  AdditionalTooltip += Translator.Translate("<unknown>") ;
            }
            // Actual TSP not found, use E
            else if(MyDataPointObjE != null && MyDataPointObjE.State == ErrorState.OK)
            {
               // The expected value is shown instead of the actual one. It is marked with "(E)"
               // and locked with the planning-system reason inherited from the load-data view.
               AdditionalTooltip =  AdditionalTooltip + 
                  Translator.Translate("Actual setpoint : ") + Translator.Translate("<unknown>") +
                  "\n     " + Translator.Translate("Expected setpoint : ") + MyDataPointObjE.ValueString ;
               ValueReading = MyDataPointObjE.ValueNoUnitString ;
               ValueEditable = false ;
               ValueNotEditableReason = base.GetValueNotEditableReason() ;
               UnitOfMeasure = MyDataPointObjE.UnitString ;
               UnitVisible = UnitOfMeasure.Trim() != "" ;
               BracketContents = "(E)" ;
               BracketVisible = true ;
            }
            else
            {
               // With neither setpoint known, the tooltip is cleared and both the value and its
               // description are disabled.
               AdditionalTooltip = "" ;
               ValueReading = "" ;
               ValueEditable = false ;
               ValueNotEditableReason = 
                  Translator.Translate("Neither actual nor expected setpoint is known.")  + "\n" + 
                  Translator.Translate("Maybe try again later") ;
               DescriptionEnabled = false ;
            }
         }
      }

      /// <summary>
      /// A change to either the actual or the expected point triggers a full refresh, because
      /// color, tooltip and fallback depend on both.
      /// </summary>
      public override void UpdateMyValue(ContainerDataPoint changed_dp) 
      {
         if( changed_dp == MyDataPoint || changed_dp == MyDataPointE)
         {
            UpdateMeTotally() ;
         }
      }

      public override string GetValueNotEditableReason()
      {
         // Resolves to the load-data planning-system text, the same text the expected-value branch
         // uses.
         return base.GetValueNotEditableReason() ;
      }

      /// <summary>
      /// Uses float.TryParse with the current culture. On failure NewValueParsed keeps the value it
      /// came in with and false is returned.
      /// </summary>
      public bool ParseMyString(string NewValue, ref float NewValueParsed)
      {
         float f ;
         if(float.TryParse(NewValue, out f))
         {
            NewValueParsed = f ;
            return true ;
         }
         else
         {
            return false ;
         }
      }
   }




   /// <summary>
   /// The temperature setpoint row. It accepts a number strictly between -100 and 40 and applies it
   /// through the monitor form.
   /// </summary>
   public class ComplexOperationTempSPLogicalView : ComplexOperationDualDPLogicalView
   {
       public override bool IsValid(string NewValue)
       {
          float f = 0.0f;

          if (ParseMyString(NewValue, ref f))
          {
             // Both bounds are exclusive. Example: "39.9" passes, while "40", "-100" and
             // non-numeric text fail.
             if (f > -100.0f && f < 40.0f)
                return true;
             else
                return false;
          }
          else
             return false;
       }

      public override void SetValidationDescription()
      {
          ValidationDescription = Translator.Translate("A temperature in range -100 to 40 deg.C must be entered.");
      }

      /// <summary>
      /// Parses the text again and hands the value to the monitor form's temperature setpoint
      /// change. Returns false only when the text is not a number; the range check is done in
      /// IsValid, not here.
      /// </summary>
      public override bool ActivateValue(string NewValue)
      {
         float f = 0.0f ;

         if(ParseMyString(NewValue, ref f) )
         {
            mainLogicalView.BaseMonitorForm.MakeTempSPchange(mainLogicalView.MyContainer, f, true) ;
            return true ;
         }
         else
            return false ;
      }

   }
}
