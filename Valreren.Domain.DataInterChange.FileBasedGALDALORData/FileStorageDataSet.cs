using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace Valreren.Domain.DataInterChange.FileBasedGALDALORData
{
    /// <summary>
    /// The equipment data file of the monitoring system (one Reefer row per container with a
    /// modem), embedded in this DLL as FileStorageDataSet.xml.
    /// </summary>
    public class FileStorageDataSet : DataSet
    {
        private const string c_ResourceName = "FileStorageDataSet.xml";

        public FileStorageDataSet()
        {
            DataSetName = "FileStorageDataSet";
            DataTable reefer = Tables.Add("Reefer");
            reefer.Columns.Add("ContainerId", typeof(string));
            reefer.Columns.Add("ControllerHexString", typeof(string));
            reefer.Columns.Add("ControllerSwString", typeof(string));
            reefer.Columns.Add("LastModemReportDt", typeof(DateTime));
            reefer.Columns.Add("ModemSerial", typeof(int));
        }

        public static FileStorageDataSet ReadEmbeddedFromThisDll()
        {
            FileStorageDataSet f = new FileStorageDataSet();
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(c_ResourceName))
            {
                f.ReadXml(s);
            }
            return f;
        }

        public IDictionary<string, GaldalorReefer> GetContainerId2GaldalorReeferDictionary()
        {
            Dictionary<string, GaldalorReefer> reefers = new Dictionary<string, GaldalorReefer>();
            foreach (DataRow row in Tables["Reefer"].Rows)
            {
                GaldalorReefer reefer = new GaldalorReefer((string)row["ContainerId"], row["ControllerHexString"] as string,
                    row.IsNull("LastModemReportDt") ? DateTime.MinValue : (DateTime)row["LastModemReportDt"],
                    row.IsNull("ModemSerial") ? (int?)null : (int)row["ModemSerial"]);
                if (!row.IsNull("ControllerSwString")) reefer.ControllerSwString = (string)row["ControllerSwString"];
                reefers[reefer.ContainerId] = reefer;
            }
            return reefers;
        }
    }
}
