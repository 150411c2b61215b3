/*
 * Reapplies localized text, tooltips and images from embedded resources to a control that already
 * exists, reading its fields through reflection and walking its child controls. The public
 * ResourceChanged starts a walk up the type chain to Control. Each level, from Control down to the
 * control's own type, uses a ResourceManager for that type, so a more derived type's values are
 * applied last and win. Keys follow designer names such as "buttonOk.Text" or "$this.Text".
 */
namespace Valreren.Graphics
{
	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.ComponentModel;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;


	/// <summary>
	/// Holds only static members; the private constructor keeps it from being created.
	/// </summary>
	public sealed class ResourceUtilities
	{
		private ResourceUtilities()
		{
		}

		/// <summary>
		/// A null resources argument makes the most derived type load its own resources; a given
		/// manager is used only for that type, not for its base types.
		/// </summary>
		public static void ResourceChanged(Control control, ResourceManager resources)
		{
			if (control == null)
				throw new ArgumentNullException( "control", "ResourceUtilities.ResourceChanged()" );

			ResourceChanged(control, control.GetType(), resources);
		}

		/// <summary>
		/// Skips fields whose declared type has no text to localize; the NativeWindow test checks
		/// the field's value, so any value deriving from NativeWindow is skipped whatever the
		/// field's type.
		/// </summary>
		private static bool IgnoreThisField(FieldInfo fi, Object currentObject)
		{
			Type	fieldType = fi.FieldType;

			if (fieldType == typeof(Icon)) 
				return true;
			else if (fieldType == typeof(Size)) 
				return true;
			else if (fieldType == typeof(Color)) 
				return true;
			else if (fieldType == typeof(Point)) 
				return true;
			else if (fieldType == typeof(Rectangle)) 
				return true;
			else if (fieldType == typeof(BitVector32) ) 
				return true;
			else if (fieldType == typeof(BoundsSpecified) )
				return true;
			else if (fieldType == typeof(DialogResult) )
				return true;
			else if (fieldType == typeof(MdiClient) )
				return true;
			else if (typeof(NativeWindow).IsInstanceOfType( currentObject ) )
				return true;
			else if (fieldType == typeof(Timer) )
				return true;
			else if (fieldType == typeof(byte) )
				return true;
			else if (fieldType == typeof(bool) )
				return true;
			else if (fieldType == typeof(string) )
				return true;
			else if (fieldType == typeof(object) )
				return true;
			else if (fieldType == typeof(IContainer) )
				return true;
			else
				return false;
		}

		private static void ResourceChanged(Control control, Type type, ResourceManager resources)
		{
			// For a class derived from Form, the order is Control, ScrollableControl,
			// ContainerControl, Form, then the class itself.
			if (type != typeof(Control))
			{
				try
				{
					// Null makes each base type load resources named after itself; a type with
					// none throws MissingManifestResourceException, which is dropped so the
					// derived levels still run.
					ResourceChanged( control, type.BaseType, null );
				}
				catch (MissingManifestResourceException) {} //ignore if the resource isnt found, lets get on with the real work
			}

			if (resources == null)
				resources = new ResourceManager( type );

			// Private fields of base types are not returned here, which is why each level of the
			// chain is read on its own.
			FieldInfo[]  fields = type.GetFields( System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			// Keeps the last ToolTip field found; the child walk sets each control's
			// "Name.ToolTip" entry on it, and with none, tooltips are left alone.
			ToolTip		formToolTip = null;
			string	localized;

			foreach (FieldInfo fi in fields)
			{
				Object	currentObject = fi.GetValue(control);
				if (currentObject == null)
					continue;

				if ( IgnoreThisField(fi, currentObject) ) 
					continue;
			
				// Types are compared exactly, so a subclass of MenuItem or ToolBarButton is not
				// matched here; the BarItem and Menu helpers return false when the cast gives
				// null, letting the chain fall through.
				if (fi.FieldType == typeof(ToolTip))
					formToolTip = currentObject as ToolTip;
				else if (fi.FieldType == typeof(MenuItem))
				{
					MenuItem	menuItem = currentObject as MenuItem;
					if ( GetString( fi.Name + ".Text", resources, out localized ) )
						menuItem.Text = localized;
				}
				else if (fi.FieldType == typeof(StatusBarPanel))
				{
					StatusBarPanel	sbp = currentObject as StatusBarPanel;
					if ( GetString( fi.Name + ".ToolTipText", resources, out localized ) )
						sbp.ToolTipText = localized;
				}
				else if (fi.FieldType == typeof(ToolBarButton))
				{
					ToolBarButton	tbb = currentObject as ToolBarButton;
					if ( GetString( fi.Name + ".Text", resources, out localized ) )
						tbb.Text = localized;
					if ( GetString( fi.Name + ".ToolTipText", resources, out localized ) )
						tbb.ToolTipText = localized;
				}
				else if ( ResourceChanged(currentObject as DevExpress.XtraBars.BarItem, resources) )
				{
				}
				else if ( ResourceChanged(currentObject as Menu, resources) )
				{
				}
				else if ( typeof(Form).IsInstanceOfType(currentObject) )
				{
				}
			}

			// "$this.Text" is the key for the class's own Text, which the child walk skips for
			// forms.
			if ( GetString("$this.Text", resources, out localized) )
				control.Text = localized;

			ResourceChanged(control, resources, formToolTip);
		}

		/// <summary>
		/// A missing key gives null, turned into false so callers leave the property unchanged.
		/// </summary>
		private static bool GetString(string str, ResourceManager resources, out string localizedString)
		{
			localizedString = resources.GetString( str );
			if (localizedString != null)
				return true;

			return false;
		}

		private static bool GetObject(string str, ResourceManager resources, out object obj)
		{
			obj = resources.GetObject( str );
			if (obj != null)
				return true;

			return false;
		}

		private static bool GetImage(string str, ResourceManager resources, out Image image)
		{
			image = null;
			object	obj;
			if ( GetObject(str, resources, out obj) )
			{
				if (obj != null)
				{
					image = obj as Image;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Uses each item's current Text as the key instead of its name, and visits only the items
		/// directly in MenuItems, not their submenus.
		/// </summary>
		private static bool ResourceChanged(Menu menu, ResourceManager resources)
		{
			if (menu == null)
				return false;

			foreach ( MenuItem currentMenuItem in menu.MenuItems)
			{
				string	localized;
				if ( GetString( currentMenuItem.Text, resources, out localized ) )
					currentMenuItem.Text = localized;
			}

			return true;
		}

		private static bool ResourceChanged(DevExpress.XtraBars.BarItem barItem, ResourceManager resources)
		{
			if (barItem == null)
				return false;

			string	localized;
			if ( GetString( barItem.Name + ".Caption", resources, out localized ) )
				barItem.Caption = localized;

			if ( GetString( barItem.Name + ".Hint", resources, out localized ) )
				barItem.Hint = localized;

			return true;
		}
		

		/// <summary>
		/// Children are handled before the parent. Child forms are skipped, and so are user
		/// controls placed directly on a form; deeper user controls are still walked.
		/// </summary>
		private static bool ResourceChanged(Control control, ResourceManager resources, ToolTip formToolTip)
		{
			if (control == null)
				return false;

			foreach ( Control c in control.Controls)
			{
				if (typeof(Form).IsInstanceOfType(c) )
					continue;
				if (c is UserControl && typeof(Form).IsInstanceOfType(control) )
					continue;

				ResourceChanged(c, resources, formToolTip);
			}

			if (formToolTip != null)
			{
				string	localized;
				if ( GetString( control.Name + ".ToolTip", resources, out localized ) )
					formToolTip.SetToolTip( control, localized );
			}
				
			// The first matching helper ends the call, so those controls never reach the generic
			// Text lookup below.
			if ( ResourceChanged(control as Label, resources) )
				return true;
				
			if ( ResourceChanged(control as Button, resources) )
				return true;
				
			if ( ResourceChanged(control as CheckBox, resources) )
				return true;

			if ( ResourceChanged(control as DevExpress.XtraEditors.BaseEdit, resources) )
				return true;

			if ( typeof(Form).IsInstanceOfType(control) == false )
			{
				string	localized;
				if ( GetString( control.Name + ".Text", resources, out localized ) )
					control.Text = localized;
			}

			return true;
		}

		/// <summary>
		/// Any BaseEdit returns true even when it is not a CheckEdit, so other editors get no Text
		/// lookup.
		/// </summary>
		private static bool ResourceChanged(DevExpress.XtraEditors.BaseEdit baseEdit, ResourceManager resources)
		{
			if (baseEdit == null)
				return false;

			if (ResourceChanged(baseEdit as DevExpress.XtraEditors.CheckEdit, resources) )
				return true;

			return true;
		}

		private static bool ResourceChanged(DevExpress.XtraEditors.CheckEdit checkEdit, ResourceManager resources)
		{
			if (checkEdit == null)
				return false;

			string	localized;
			if ( GetString( checkEdit.Name + ".Properties.Caption", resources, out localized ) )
				checkEdit.Properties.Caption = localized;

			return true;
		}

		private static bool ResourceChanged(Label label, ResourceManager resources)
		{
			if (label == null)
				return false;

			string	localized;
			if ( GetString( label.Name + ".Text", resources, out localized ) )
				label.Text = localized;

			Image	image;
			if ( GetImage( label.Name + ".Image", resources, out image ) )
				label.Image = image;

			return true;
		}

		private static bool ResourceChanged(ButtonBase button, ResourceManager resources)
		{
			if (button == null)
				return false;

			string	localized;
			if ( GetString( button.Name + ".Text", resources, out localized ) )
				button.Text = localized;

			Image	image;
			if ( GetImage( button.Name + ".Image", resources, out image ) )
				button.Image = image;

			return true;
		}
	}
}
