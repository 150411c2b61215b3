using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Valreren.Business.DataPoints;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting;
using Valreren.Remoting.Configuration;
using Valreren.Utilities;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using Valreren.Domain.TechnicalServices.RcEventLog;


namespace BelnoRen.Views.Settings.Controls
{
	public partial class CsvReaderFormatForm : ValrerenForm
	{
		private IFileServerBroker fileServer = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, Valreren.Business.Interfaces.IFileServerStatus>();
		private IRcEventLogBroker rcEvLogBroker = RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();

		public CsvReaderFormatForm ()
		{
			InitializeComponent();
		}

		private CsvReaderFormat Reader 
		{
			get
			{
				// get a copy of the format information
				MappingDS.FormatRow f = mappingDS.Format.Rows[0] as MappingDS.FormatRow;
				CsvReaderFormat tmp = new CsvReaderFormat();
				tmp.Name = f.Name;
				// The grid stores a tab delimiter as the word "Tab" (written back by the setter),
				// so it is turned into a real tab here; lower-casing also means any other
				// delimiter letters reach the reader in lower case.
				tmp.Delimiter = f.Delimiter.ToLowerInvariant().Replace("tab", "\t");
				tmp.NumberOfHeaderLines = f.HeaderLines;
				tmp.NumberOfFooterLines = f.FooterLines;
				tmp.TestFile = f.IsTestFileNull() ? "" : f.TestFile;
				// The combo text has the form "DisplayName #CodePage", e.g. "Unicode (UTF-8)
				// #65001"; only the number after '#' is used, so a value without '#' throws here.
				tmp.EncodingCodePage = 
					Encoding.GetEncoding(int.Parse(f.Encoding.Split('#')[1])).
					CodePage;
				// create a mapping dictionary for source column to data point
				columnMapping_Rows2Dict(mappingDS.SourceColumn2DataPoint, tmp);
				return tmp;
			}
			set
			{
				// set the format information
				MappingDS.FormatRow f = mappingDS.Format.Rows[0] as MappingDS.FormatRow;
				f.Name = value.Name;
				f.Delimiter = value.Delimiter.Replace("\t", "Tab");
				f.HeaderLines = Convert.ToUInt16(value.NumberOfHeaderLines);
				f.FooterLines = Convert.ToUInt16(value.NumberOfFooterLines);
				f.TestFile = value.TestFile;
				f.Encoding = Encoding.GetEncoding(value.EncodingCodePage).EncodingName + "#" + 
					value.EncodingCodePage;
				// update existing list of mappings
				MappingDS.SourceColumn2DataPointDataTable dataPoint2columnDT = (src2dest_gridControl.DataSource as MappingDS.SourceColumn2DataPointDataTable);
				if (null != dataPoint2columnDT)
				{
					dataPoint2columnDT.BeginLoadData();
					dataPoint2columnDT.Clear();
					dataPoint2columnDT.Merge(getCleanSC2DP_Table());
					dataPoint2columnDT.EndLoadData();
				}
				else
				{
					src2dest_gridControl.DataSource = getCleanSC2DP_Table();
				}
				// Called on the local table after both branches; when the grid had no typed table
				// it still refers to the non-matching source, so this line depends on the grid
				// already holding a SourceColumn2DataPoint table.
				dataPoint2columnDT.AcceptChanges();
				// merge the new list of mappings
				columnMapping_Dict2Rows(value, mappingDS.SourceColumn2DataPoint);
				// The row and its mappings are accepted so the change counts as a baseline;
				// SetModified then marks the title so closing still asks.
				f.IsDefault = false;
				f.AcceptChanges();
				// mark as modified
				SetModified();
			  }
		}

		/// <summary>
		/// Perform event log in the rc environment
		/// </summary>
		/// <param name="eventDesc"></param>
		private void DoEventLog(string eventDesc)
		{
			rcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.GenerateCSVreader, "", "", "", Guid.Empty, Reader.Name + " " + eventDesc, "", CurrentUser.Name));
		}


		/// <summary>
		/// Mark form as having been modified
		/// </summary>
		private void SetModified()
		{
			SetUnModified();
			Text += " *";
		}

		/// <summary>
		/// Mark form as not modified
		/// </summary>
		private void SetUnModified()
		{
			Text = "CSV format editor: "+(mappingDS.Format.Rows[0] as MappingDS.FormatRow).Name;
		}

		/// <summary>
		/// Convert the format in the GUI into a datatable
		/// </summary>
		/// <param name="dataPoint2columnDT"></param>
		/// <param name="r"></param>
		private static void columnMapping_Rows2Dict(
			MappingDS.SourceColumn2DataPointDataTable dataPoint2columnDT, CsvReaderFormat r)
		{
			// store old mapping for recovery
			ColumnNumber2DataPointDictionary oldC2DmappingDict = r.ColumnNumber2DataPointMapping;
			// This clears the same dictionary object that the backup refers to, so on failure the
			// restored mapping is empty rather than the old contents.
			r.ColumnNumber2DataPointMapping.Clear();
			ushort s_col = 0;
			try
			{
				// making sure that the rows are ordered by Source_column
				foreach (var c2d in dataPoint2columnDT.
					Where((z) => !z.IsSource_columnNull() && 0 < z.Source_column).
					OrderBy((z) => z.Source_column))
				{
					s_col = c2d.Source_column;
					r.ColumnNumber2DataPointMapping.Add(s_col,
						new ColumnNumber2DataPoint(
						c2d.DataPointEnumString, Type.GetType(c2d.DataPoint_Type))
						{
							Search = c2d.IsSearchNull() ? string.Empty : c2d.Search,
							Replace = c2d.IsReplaceNull() ? string.Empty : c2d.Replace
						});
				}
			}
			catch (Exception e)
			{
				// restore from backup
				r.ColumnNumber2DataPointMapping = oldC2DmappingDict;
				// s_col holds the column being added when the failure happened, or 0 if it failed
				// before the first row.
				throw new Exception("Failed to map source column no:" + s_col, e);
			}
		}
		// store established mapping in table
		private static void columnMapping_Dict2Rows(
			CsvReaderFormat r, MappingDS.SourceColumn2DataPointDataTable dataPoint2columnDT)
		{
			ushort s_col = 0;
			try
			{
				dataPoint2columnDT.BeginLoadData();
				MappingDS.SourceColumn2DataPointRow rowToEdit;
				foreach (var c2d in r.ColumnNumber2DataPointMapping)
				{
					s_col = c2d.Key;
					// Single throws when no row or more than one row has that data point name,
					// which aborts the rest of the mapping; EndLoadData and AcceptChanges still
					// run in finally.
					rowToEdit = dataPoint2columnDT.Single((z)=>z.DataPointEnumString.Equals(c2d.Value.ContainerDataPointName));
					rowToEdit.Source_column = s_col;
					rowToEdit.Search = c2d.Value.Search;
					rowToEdit.Replace = c2d.Value.Replace;
				}
			}
			catch (Exception e)
			{
				throw new Exception("Failed to map source column no:" + s_col, e);
			}
			finally
			{
				dataPoint2columnDT.EndLoadData();
				dataPoint2columnDT.AcceptChanges();
			}
		}

		

		/// <summary>
		/// We want to wait at loading this form
		/// </summary>
		/// <returns></returns>
		protected override WaitFormOptions ShowWaitWindow()
		{
			return WaitFormOptions.Always;
		}

		/// <summary>
		/// Populate the necessary data and formatting types
		/// Try reading a previous format if saved
		/// </summary>
		private void CsvReaderFormatControl_Load(object sender, EventArgs e)
		{
			// Populate encoding
			var encodingTypes = from enc
								in Encoding.GetEncodings() 
								select enc.DisplayName + " #" + enc.CodePage; 
			encoding_comboBoxEdit.Properties.Items.AddRange(encodingTypes.ToArray());
			
			// The GUI assume that there always will be a format, so add this if not intialized
			if (0 == mappingDS.Format.Count)
			{
				mappingDS.Format.AddFormatRow(mappingDS.Format.NewFormatRow());
				formatBindingSource.Position = 0;
			}

			// Create the datapoint source for the source 2 datapoint grid control
			mappingDS.SourceColumn2DataPoint.Merge(getCleanSC2DP_Table());
			src2dest_gridControl.DataSource = mappingDS.SourceColumn2DataPoint;
			// Add events to present status
			mappingDS.Format.RowChanged += mappingDSrowChanged;
			mappingDS.SourceColumn2DataPoint.RowChanged += mappingDSrowChanged;
			sourceGridControl.DataSourceChanged += sourceGridControl_DataSourceChanged;
            // Called once here because no source data is loaded yet, giving the default range of
            // column choices.
            RePopulateRepositoryItemComboBoxItems();


			// attempt to read the last saved format
			if (fileServer.FileExists("CsvReaderFormat.xml"))
			{
				Reader = CsvReaderFormat.Load(fileServer.ReadFile("CsvReaderFormat.xml"));
				// Previewing right away fills the source grid, which in turn narrows the column
				// choices through DataSourceChanged.
				previewFileButton_Click(null, null);
			}
			else
			{
				Reader = new CsvReaderFormat();
			}
			// Setting Reader marks the form modified, so the title is reset after loading.
			SetUnModified();
		}

		private void mappingDSrowChanged(object sender, DataRowChangeEventArgs e)
		{
			SetModified();
		}


		/// <summary>
		/// Select a file, store it in the GUI, and preview its content by parsing it
		/// </summary>
		private void selectFileButton_Click(object sender, EventArgs e)
		{
			fileOpenFileDialog.ShowDialog();
		}

		private void fileOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			fileTextEdit.Text = fileOpenFileDialog.FileName;
			mappingDS.Format[0].TestFile = fileOpenFileDialog.FileName;
		}		

		private void previewFileButton_Click(object sender, EventArgs e)
		{
			CsvReaderFormat r = Reader;
			// if there is no test file reject it
			if (string.IsNullOrEmpty(r.TestFile) || !System.IO.File.Exists(r.TestFile))
			{
				return;
			}
			try
			{
				sourceGridControl.DataSource = r.ParseAllColumnsWithoutMapping(r.TestFile);
				previewRendering();
			}
			catch (Exception error)
			{
				ShowError("Error rendering preview", error);
			}

		}

		/// <summary>
		/// Built once per process and shared by all instances of the form; later callers get copies
		/// so edits in one form never reach the template.
		/// </summary>
		private static MappingDS.SourceColumn2DataPointDataTable _initial_dataPoint2columnDT = null;

		private static MappingDS.SourceColumn2DataPointDataTable getCleanSC2DP_Table()
		{
			if (null != _initial_dataPoint2columnDT)
			{
				return _initial_dataPoint2columnDT.Copy() as MappingDS.SourceColumn2DataPointDataTable;
			}
			MappingDS.SourceColumn2DataPointDataTable result = new MappingDS.SourceColumn2DataPointDataTable();
			// First row is fixed and is the one that handles how the container ID is created 
			DataRow firstRow = result.NewRow();
			// The container ID row is always mapped to source column 1 in a clean table.
			firstRow[result.Source_columnColumn] = 1;
			firstRow[result.DataPoint_TypeColumn] = "string";
			firstRow[result.DataPointColumn] = "* Container ID *";
			firstRow[result.DataPointEnumStringColumn] = "* Container ID *";
			firstRow[result.DataPoint_TypeColumn] = typeof(string).FullName;
			result.Rows.Add(firstRow);
			foreach (ContainerDataPoint cDatapoint in Enum.GetValues(typeof(ContainerDataPoint)))
			{
				// filter out only non-custom datapoints
				if (!cDatapoint.ToString().StartsWith("Generic_LoadData_"))
				{
					continue;
				}
				// try to retrieve the paramters of the current outstanding data point
				Unit cDatapointUnit = (Unit)0;
				Kind cDatapointKind = (Kind)0;
				Type cDatapointType = typeof(System.DBNull);
				try
				{
					// A data point whose parameters cannot be read, or whose type the mapper does
					// not support, is left out of the list.
					DataPoint<Object>.GetDatapointParameters(cDatapoint, out cDatapointUnit, out cDatapointKind, out cDatapointType);
					// if current supplied type isn't supported by the mapper dump it and continue
					if (!Valreren.Domain.LoadData.GenericCsvReader.ColumnNumber2DataPoint.SupportedTypes.Contains(cDatapointType))
					{
						continue;
					}
				}
				catch (Exception)
				{ 
					Log.Warning("Skipping un-supported datapoint", cDatapoint.ToString());
					// skip this
					continue;
				}
				// here pre-select it as it is a default datapoint
				Boolean preSelected = true;
				DataRow newRow = result.NewRow();
				newRow[result.Source_columnColumn] = 0;
				newRow[result.DataPoint_UnitColumn] = cDatapointUnit.ToString();
				newRow[result.SearchColumn] = UnitConverter.GetUnitString(cDatapointUnit);
				newRow[result.DataPoint_KindColumn] = cDatapointKind.ToString();
				newRow[result.DataPoint_TypeColumn] = cDatapointType.FullName;
				newRow[result.DataPointColumn] = 
					ContainerDataPointConverter.FullContainerDataPointName(cDatapoint, preSelected);
				newRow[result.DataPointEnumStringColumn] = cDatapoint.ToString();
				result.Rows.Add(newRow);
			}
			// All columns become read-only except the source column, search and replace, which are
			// the only values the user may change.
			foreach (DataColumn dC in result.Columns)
			{
				dC.ReadOnly = true;
			}
			result.Source_columnColumn.ReadOnly = false;
			result.SearchColumn.ReadOnly = false;
			result.ReplaceColumn.ReadOnly = false;
			_initial_dataPoint2columnDT = result;
			return result.Copy() as MappingDS.SourceColumn2DataPointDataTable;
		}

		/// <summary>
		/// Render preview of the parsing defined in the Reader property
		/// </summary>
		private void previewRendering()
		{
			try
			{
				//clear the grid
				if (null != previewGridControl.DataSource)
				{
					(previewGridControl.DataSource as DataTable).Dispose();
					previewGridControl.DataSource = null;
				}
				if (null != previewGridControl.MainView)
				{
					previewGridControl.ViewCollection.Clear();
				}
				// settingup the grid layout with respect to columns and no of rows
				previewGridView = new GridView();
				previewGridView.BeginInit();
				previewGridView.BestFitMaxRowCount = 10;
				previewGridView.GridControl = previewGridControl;
				previewGridView.Name = "previewGridView";
				previewGridView.OptionsBehavior.Editable = false;
				previewGridView.OptionsCustomization.AllowColumnMoving = false;
				previewGridView.OptionsMenu.EnableColumnMenu = false;
				previewGridView.OptionsView.ColumnAutoWidth = false;
				previewGridView.OptionsView.ShowGroupPanel = false;
				previewGridView.EndInit();
				previewGridControl.ViewCollection.Add(previewGridView);
				previewGridControl.MainView = previewGridView;
				previewGridControl.ForceInitialize();
				// Parse the file from current GUI values and present the resulting datatable
				DataTable preview = Reader.ParseFile(fileTextEdit.Text);
				previewGridControl.DataSource = preview;				
			}
			catch (Exception e)
			{
				ShowError("Failed to render preview", e);
			}
		}

		private static void ShowError(string caption, Exception error)
		{
			MessageBox.Show(
				error.Message + System.Environment.NewLine + System.Environment.NewLine + error.StackTrace, 
				caption, MessageBoxButtons.OK);
		}


		private void sourceGridControl_DataSourceChanged(object sender, EventArgs e)
		{
			RePopulateRepositoryItemComboBoxItems();
		}

		private void RePopulateRepositoryItemComboBoxItems()
		{
			// Datasource is not available so set to 20 to represent max columns permitted
			int maxColumns = 20;
			if (null != sourceGridControl.DataSource)
			{
				DataTable dataTable = sourceGridControl.DataSource as DataTable;
				if (1 < dataTable.Columns.Count)
				{
					maxColumns = dataTable.Columns.Count+1;
				}
			}			
			MappingDS.SourceColumn2DataPointDataTable dataPoint2columnDT =
				(src2dest_gridControl.DataSource as MappingDS.SourceColumn2DataPointDataTable);
			repositoryItemComboBox1.Items.BeginUpdate();
			repositoryItemComboBox1.Items.Clear();
			for (int i = 0; i < maxColumns; ++i)
			{
				// Numbers already used by a mapping row are left out so one source column is not
				// offered twice; this includes 0 once any row is unmapped.
				if (dataPoint2columnDT != null && dataPoint2columnDT.Any(
					(z) => z.Source_column == i))
				{
					// ok, we have already selected this column
					continue;
				}
				repositoryItemComboBox1.Items.Add(i);
			}
			repositoryItemComboBox1.Items.EndUpdate();
		}

		private void guessButton_Click(object sender, EventArgs e)
		{
			try
			{
				DialogResult yn = MessageBox.Show("Discard possible changes to current mapping?", "Guess format", MessageBoxButtons.OKCancel);
				if (DialogResult.OK.Equals(yn))
				{
					Reader = CsvReaderFormat.GuessFormat(fileTextEdit.Text);
				}
			}
			catch (Exception error)
			{
				ShowError("Failed to guess the format of the file", error);
			}
		}

		private void barButtonItem_Delete_ItemClick(object sender, ItemClickEventArgs e)
		{
			DoEventLog("deleted");
			// attempt to delete the last saved format
			fileServer.DeleteFile("CsvReaderFormat.xml");
			Reader = new CsvReaderFormat();
			SetUnModified();
		}

		/// <summary>
		/// Save the current configuration
		/// </summary>
		private void nameDropDownButton_Click(object sender, EventArgs e)
		{
			try
			{
				fileServer.StoreFile("CsvReaderFormat.xml", Reader.Save());
				// Logging follows a successful store, so a failed save is not logged.
				DoEventLog("saved");
				SetUnModified();
				
			}
			catch (Exception error)
			{
				ExceptionHelper.HandleException(error, ValreRenCategory.Default);
				ShowError("Failed to save", error);
			}			
		}
		
		/// <summary>
		/// Check if there exist any unsaved changes to this format
		/// If unsaved changes then ask for permission to close
		/// </summary>
		private void CsvReaderFormatForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The " *" suffix set by SetModified is the only record of unsaved changes.
			if (Text.EndsWith(" *"))
			{
				if (!DialogResult.OK.Equals(MessageBox.Show("Exit without saving?", "Modified format", MessageBoxButtons.OKCancel)))
				{
					e.Cancel = true;
				}
			}
		}

		private void fileTextEdit_Properties_EditValueChanged(object sender, EventArgs e)
		{
			// only allow editing when there is a file to choose from
			bool value = 
				System.IO.File.Exists(fileTextEdit.Text);
			previewFileButton1.Enabled = value;
			previewFileButton2.Enabled = value;
		}
	}
}
