/*
 * Tracks a group of WinForms and DevExpress edit controls. For each control it can check the value
 * against an optional range, detect whether the value has moved from a recorded baseline, and put
 * user edits through a permission check. ControlValidator keeps a list of nested EditControl
 * wrappers. Each wrapper hooks its control's events when it is built, and for the hooked control
 * types those handlers call the parent's IsAuthenticated before an edit goes through, cancelling
 * or reverting it when refused. The parent remembers the first user who passed that check in
 * m_LastUser until CanApply clears it. BeginSWupdate/EndSWupdate bracket programmatic changes so
 * the handlers skip the check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Translation;

namespace JALBERIO.ControlValidator
{
  public class ControlValidator
  {
    /// <summary>
    /// Wrappers in registration order, which GetFirstInvalidControl follows. The same control can
    /// be registered twice: IsControlChanged, BeginSWupdate and EndSWupdate act on the first match
    /// only, while ShapeValue acts on every match.
    /// </summary>
    List<EditControl> m_AllControls;

    /// <summary>
    /// User who passed the first permission check since the last successful CanApply; null means no
    /// edit has been granted since then.
    /// </summary>
    private Valreren.Foundation.UserAuthenticationCommon.UserAccountExtract m_LastUser = null;

    public ControlValidator()
    {
      m_AllControls = new List<EditControl>();
    }

    /// <summary>
    /// Both bounds are marked defined, so they must be non-null and of the same runtime type as the
    /// control's value, because IsValid and ShapeValue call CompareTo on them. The negated SpinEdit
    /// test exempts SpinEdit from the TextEdit rejection.
    /// </summary>
    public void AddControl(Control control, IComparable minValue, IComparable maxValue, int actionID)
    {
      if ((!(control is DevExpress.XtraEditors.SpinEdit)) && ((control is TextBox) || (control is TextEdit)))
        throw new Exception("TextBox and TextEdit are not supported for range check. Use SpinEdit.");

      EditControl newControl = new EditControl(control, minValue, maxValue, actionID, this);
      newControl.Reset();

      newControl.ControlHasChanged += new System.EventHandler(newControl_ControlHasChanged);


      m_AllControls.Add(newControl);
    }

    /// <summary>
    /// Forwards a wrapper's change notice; the sender is the underlying control, not the wrapper.
    /// </summary>
    void newControl_ControlHasChanged(object sender, EventArgs e)
    {
      if (AcontrolHasChanged != null)
        AcontrolHasChanged(sender, e);
    }

    public void AddControl(Control control, int actionID)
    {
      AddControl(control, actionID, true);
    }

    /// <summary>
    /// Registers without range limits; with trackChanges false, HasChanged is always false for this
    /// control, though edits are still permission-checked.
    /// </summary>
    public void AddControl(Control control, int actionID, bool trackChanges)
    {
      EditControl newControl = new EditControl(control, actionID, this, trackChanges);

      newControl.ControlHasChanged += new System.EventHandler(newControl_ControlHasChanged);

      m_AllControls.Add(newControl);
    }

    /// <summary>
    /// Once a match is found, retVal is non-null and IsValid is no longer evaluated for later
    /// wrappers; returns null when all are valid or none are registered.
    /// </summary>
    public Control GetFirstInvalidControl()
    {
      Control retVal = null;

      foreach (EditControl ctrl in m_AllControls)
        if (retVal == null)
          if (!ctrl.IsValid())
            retVal = ctrl.TheControl;

      return retVal;
    }

    /// <summary>
    /// Evaluates every wrapper without stopping early; an empty list gives true.
    /// </summary>
    public bool AllControlsValid()
    {
      bool retVal = true;

      foreach (EditControl ctrl in m_AllControls)
        retVal &= ctrl.IsValid();

      return retVal;
    }

    /// <summary>
    /// True if any tracked control differs from its baseline; an empty list gives false.
    /// </summary>
    public bool AnyControlChanged()
    {
      bool retVal = false;

      foreach (EditControl ctrl in m_AllControls)
        retVal |= ctrl.HasChanged();

      return retVal;
    }

    public event EventHandler AcontrolHasChanged;

    /// <summary>
    /// For a control that was never registered, returns false with actionID -1 and initialValue
    /// holding a boxed int -1.
    /// </summary>
    public bool IsControlChanged(System.Windows.Forms.Control TheControl, out int actionID, out IComparable initialValue)
    {
      foreach (EditControl ctrl in m_AllControls)
      {
        if (ctrl.TheControl.Equals(TheControl))
        {
          actionID = ctrl.ActionID;
          initialValue = ctrl.InitialValue;
          return ctrl.HasChanged();
        }
      }
      initialValue = -1;
      actionID = -1;
      return false;
    }

    /// <summary>
    /// Makes each control's current value its new baseline, so AnyControlChanged reports false
    /// until the next edit.
    /// </summary>
    public void Reset()
    {
      foreach (EditControl ctrl in m_AllControls)
        ctrl.Reset();
    }

    /// <summary>
    /// Clamps the value into range on every wrapper registered for this control.
    /// </summary>
    public void ShapeValue(Control theControl)
    {
      foreach (EditControl ctrl in m_AllControls)
        if (ctrl.TheControl == theControl)
          ctrl.ShapeValue();
    }

    /// <summary>
    /// Sets the flag only on the first matching wrapper; pair with EndSWupdate, or checks and
    /// notifications stay off for that control.
    /// </summary>
    public void BeginSWupdate(Control c)
    {
      foreach (EditControl ctrl in m_AllControls)
        if (ctrl.TheControl.Equals(c))
        {
          ctrl.m_BeingSWupdated = true;
          return;
        }
    }

    public void EndSWupdate(Control c)
    {
      foreach (EditControl ctrl in m_AllControls)
      {
        if (ctrl.TheControl.Equals(c))
        {
          // Re-baselining before clearing the flag keeps the programmatic value from counting as a
          // user change.
          ctrl.Reset();
          ctrl.m_BeingSWupdated = false;
          return;
        }
      }
    }

    /// <summary>
    /// A first call with no remembered user asks the monitor and remembers the current user on
    /// success. After that, the current user is allowed if logged in and permitted. If the
    /// remembered user lacks the permission, the user is warned to apply earlier changes and the
    /// call returns false. If nobody is logged in, the remembered user is logged back in on the
    /// control's form. Any other case returns false with no message. Enum.ToObject does not check
    /// that actionID is a defined member.
    /// </summary>
    public bool IsAuthenticated(int actionID, Control whichControl)
    {
      RcUserActionIDs action = (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), actionID);

      if (m_LastUser == null)
      {
        bool result = UserAuthenticationMonitor.IsCurrentUserAllowed(action, whichControl);
        if (result)
          m_LastUser = UserAuthenticationMonitor.CurrentUser;
        return result;
      }
      else if ((UserAuthenticationMonitor.CurrentUser != null) && (UserAuthenticationMonitor.CurrentUser.IsUserPermitted(action)))
        return true;
      else if (!m_LastUser.IsUserPermitted(action))
      {
        MessageBox.Show(Translator.Translate("Before you can do the selected change,\n") + Translator.Translate("you must Apply the changes you already made."), Translator.Translate("Warning"), MessageBoxButtons.OK,
        MessageBoxIcon.Warning);
        return false;
      }
      else
      {
        if (UserAuthenticationMonitor.CurrentUser == null)
        {
          if (UserAuthenticationMonitor.LogUserIn(m_LastUser.UserID, UserAuthenticationMonitor.GetControlsForm(whichControl), true))
            return true;
        }
        return false;
      }
    }

    /// <summary>
    /// If the session has logged out while edits are pending, logs the remembered user back in; on
    /// failure m_LastUser is kept and false is returned. On success it is cleared, so the next edit
    /// starts a fresh check.
    /// </summary>
    public bool CanApply(Form caller)
    {
      if ((UserAuthenticationMonitor.CurrentUser == null) && (m_LastUser != null))
      {
        if (!UserAuthenticationMonitor.LogUserIn(m_LastUser.UserID, caller, true))
          return false;
      }
      m_LastUser = null;
      return true;
    }

    /// <summary>
    /// Wraps one control with its range, baseline, error icon and event hooks.
    /// </summary>
    class EditControl
    {
      Control m_Control;
      ErrorProvider m_Error;
      IComparable m_MinValue;
      IComparable m_MaxValue;
      IComparable m_InitialValue;
      int m_ActionID;
      bool m_TrackChanges;
      readonly ControlValidator m_Parent;
      /// <summary>
      /// Both flags become true only through the range constructor; InitControl resets them to
      /// false first.
      /// </summary>
      bool m_MaxDefined;
      bool m_MinDefined;
      internal event EventHandler ControlHasChanged;
      /// <summary>
      /// Set and cleared by the parent's BeginSWupdate/EndSWupdate; while true, the handlers skip
      /// permission checks and change notices.
      /// </summary>
      internal bool m_BeingSWupdated = false;

      public EditControl(Control control, IComparable minValue, IComparable maxValue, int actionID, ControlValidator parent)
      {
        m_TrackChanges = true;
        m_Parent = parent;
        InitControl(control, actionID);
        SetMinMax(minValue, maxValue);
      }

      private void SetMinMax(IComparable minValue, IComparable maxValue)
      {
        m_MinDefined = true;
        m_MinValue = minValue;
        m_MaxDefined = true;
        m_MaxValue = maxValue;
      }

      public EditControl(Control control, int actionID, ControlValidator parent, bool trackChanges)
      {
        m_TrackChanges = trackChanges;
        m_Parent = parent;
        InitControl(control, actionID);
      }

      public int ActionID
      {
        get
        {
          return m_ActionID;
        }
      }

      public IComparable InitialValue
      {
        get
        {
          return m_InitialValue;
        }
      }

      /// <summary>
      /// The type tests run in order, and the first TimeEdit, DateEdit, SpinEdit or NumericUpDown
      /// match returns early. ComboBoxEdit has no return, so it also reaches the TextEdit test. A
      /// BaseEdit that is not a TextEdit gets the generic changing handler. A plain CheckBox or
      /// RadioButton gets only the focus hook, so its edits are not permission-checked.
      /// </summary>
      private void InitControl(Control control, int actionID)
      {
        m_MaxDefined = false;
        m_MinDefined = false;

        m_Control = control;
        m_ActionID = actionID;

        m_Error = new ErrorProvider();
        m_Error.SetIconAlignment(m_Control, ErrorIconAlignment.BottomLeft);
        m_Error.SetIconPadding(m_Control, 2);
        m_Error.BlinkRate = 50;
        m_Error.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

        m_Control.GotFocus += new System.EventHandler(m_Control_GotFocus);

        if (m_Control is BaseEdit)
        {
          BaseEdit be = (BaseEdit)m_Control;
          be.EditValueChanged += new System.EventHandler(be_EditValueChanged);
        }

        // Baseline is taken before the type-specific handlers are attached.
        m_InitialValue = TheValue;

        TimeEdit te = control as TimeEdit;
        if (te != null)
        {
          te.KeyPress += new System.Windows.Forms.KeyPressEventHandler(anyTimeEdit_KeyPress);
          te.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(anyTimeEdit_Spin);
          return;
        }

        DateEdit de = control as DateEdit;
        if (de != null)
        {
          de.KeyPress += new System.Windows.Forms.KeyPressEventHandler(anyTimeEdit_KeyPress);
          de.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(anyTimeEdit_Spin);
          de.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(anyControl_EditValueChanging);

          return;
        }

        DevExpress.XtraEditors.SpinEdit sp = control as DevExpress.XtraEditors.SpinEdit;

        if (sp != null)
        {
          sp.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(anyControl_EditValueChanging);
        
          return;
        }

        NumericUpDown nud = control as NumericUpDown;
        if (nud != null)
        {
          nud.TextChanged += new System.EventHandler(nud_ValueChanged);
          
          return;
        }
        DevExpress.XtraEditors.ComboBoxEdit cbe = control as DevExpress.XtraEditors.ComboBoxEdit;

        if (cbe != null)
        {
          cbe.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(cbe_EditValueChanging);
        }

        DevExpress.XtraEditors.TextEdit txe = control as DevExpress.XtraEditors.TextEdit;

        if (txe != null)
        {
          txe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(anyTimeEdit_KeyPress);
        }
        else
        {
          DevExpress.XtraEditors.BaseEdit bnot0 = control as DevExpress.XtraEditors.BaseEdit;

          if (bnot0 != null)
            bnot0.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(anyControl_EditValueChanging);
        }
      }

      /// <summary>
      /// Runs after the text has already changed, so a refused edit is undone by writing the
      /// baseline back as text.
      /// </summary>
      void nud_ValueChanged(object sender, EventArgs e)
      {
        if (m_BeingSWupdated)
          return;
        NumericUpDown nud = sender as NumericUpDown;
        if (nud != null)
        {
          if (!m_Parent.IsAuthenticated(m_ActionID, m_Control))
            nud.Text = InitialValue.ToString();
        }
      }

      /// <summary>
      /// Cancelling and restoring the old value keeps the refused selection from reaching
      /// EditValue.
      /// </summary>
      private void cbe_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
      {
        if (m_BeingSWupdated)
          return;
        if (!m_Parent.IsAuthenticated(m_ActionID, m_Control))
        {
          e.Cancel = true;
          e.NewValue = e.OldValue;
        }
      }

      private void anyControl_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
      {
        if (m_BeingSWupdated)
          return;
        if (!m_Parent.IsAuthenticated(m_ActionID, m_Control))
        {
          e.Cancel = true;
          e.NewValue = e.OldValue;
        }
      }

      /// <summary>
      /// Marking the spin handled stops the value from stepping.
      /// </summary>
      private void anyTimeEdit_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
      {
        if (m_BeingSWupdated)
          return;
        if (!m_Parent.IsAuthenticated(m_ActionID, m_Control))
          e.Handled = true;
      }

      /// <summary>
      /// Marking the key handled discards the keystroke.
      /// </summary>
      private void anyTimeEdit_KeyPress(object sender, KeyPressEventArgs e)
      {
        if (m_BeingSWupdated)
          return;
        if (!m_Parent.IsAuthenticated(m_ActionID, m_Control))
          e.Handled = true;
      }

      /// <summary>
      /// Clearing first makes the re-set text count as a new error, so with BlinkIfDifferentError
      /// the icon blinks again on focus.
      /// </summary>
      private void m_Control_GotFocus(object sender, EventArgs e)
      {
        string str = m_Error.GetError(m_Control);
        m_Error.Clear();
        m_Error.SetError(m_Control, str);
      }

      /// <summary>
      /// An invalid value shows the range text and does not notify the parent; a valid one clears
      /// the icon and notifies unless a programmatic update is in progress.
      /// </summary>
      private void be_EditValueChanged(object sender, EventArgs e)
      {
        if (!IsValid())
          m_Error.SetError(m_Control, ErrorText());
        else
        {
          m_Error.Clear();
          if (ControlHasChanged != null)
            if (!m_BeingSWupdated)
              ControlHasChanged(m_Control, new EventArgs());
        }
      }

      /// <summary>
      /// For a BaseEdit, the getter returns null when EditValue is null or not IComparable; any
      /// control type not listed throws.
      /// </summary>
      IComparable TheValue
      {
        get
        {
          if (m_Control is BaseEdit)
          {
            BaseEdit be = (BaseEdit)m_Control;
            return be.EditValue as IComparable;
          }
          else if (m_Control is CheckBox)
            return (m_Control as CheckBox).Checked;
          else if (m_Control is RadioButton)
            return (m_Control as RadioButton).Checked;
          else if (m_Control is NumericUpDown)
            return (m_Control as NumericUpDown).Value;
          else
            throw new Exception("Type conflict");
        }
        set
        {
          if (m_Control is BaseEdit)
          {
            BaseEdit be = (BaseEdit)m_Control;
            be.EditValue = value;
          }
          else if (m_Control is CheckBox)
          {
            (m_Control as CheckBox).Checked = (bool)value;
          }
          else if (m_Control is RadioButton)
          {
            (m_Control as RadioButton).Checked = (bool)value;
          }
        }
      }

      /// <summary>
      /// With range 0–10 and value 12, 10.CompareTo(12) is -1, so the value is invalid. With value
      /// 5, 10.CompareTo(5) is 1 and 0.CompareTo(5) is -1, so it passes. A null value is always
      /// invalid.
      /// </summary>
      public bool IsValid()
      {
        bool retVal = TheValue != null;

        if (retVal && m_MaxDefined)
          retVal = m_MaxValue.CompareTo(TheValue) != -1;
        
        if (retVal && m_MinDefined)
          retVal = retVal && m_MinValue.CompareTo(TheValue) != 1;
        
        return retVal;
      }

      /// <summary>
      /// Gives text such as "Valid range is: 0 - 10", or an empty string when valid.
      /// </summary>
      public string ErrorText()
      {
        if (IsValid())
          return "";
        else
        {
          string stRR = Translator.Translate("Valid range is: ");
          return stRR + Convert.ToString(m_MinValue) + " - " + Convert.ToString(m_MaxValue);
        }
      }

      /// <summary>
      /// A null baseline counts as changed even if the current value is also null.
      /// </summary>
      public bool HasChanged()
      {
        bool retVal = false;
        if (m_TrackChanges)
        {
          retVal = m_InitialValue == null;
          if (!retVal)
            retVal = m_InitialValue.CompareTo(TheValue) != 0;
        }
        return retVal;
      }

      /// <summary>
      /// With max 10 and value 12 the value becomes 10; with min 0 and value -3 it becomes 0. On a
      /// BaseEdit, the assignment raises EditValueChanged, so the wrapper revalidates and may
      /// notify the parent.
      /// </summary>
      public void ShapeValue()
      {
        if (m_MaxDefined)
          if (m_MaxValue.CompareTo(TheValue) == -1)
            TheValue = m_MaxValue;
        if (m_MinDefined)
          if (m_MinValue.CompareTo(TheValue) == 1)
            TheValue = m_MinValue;
      }

      /// <summary>
      /// Reads the value only, so no control events are raised.
      /// </summary>
      public void Reset()
      {
        m_InitialValue = TheValue;
      }

      public Control TheControl
      {
        get
        {
          return m_Control;
        }
      }

    }

  }
}
