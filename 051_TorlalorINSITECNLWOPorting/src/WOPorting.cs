using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ADODB;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.WOPorting
{
    /// <summary>
    /// Ports the work orders of the legacy work-orders store into the work-orders store: both are
    /// work-order recordsets saved to a file, one record a work order. A work order the store holds
    /// already (same WOID) is not ported again.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class WOPorting : IWOPorting
    {
        /// <summary>The fields of a work order, with their types.</summary>
        private static readonly KeyValuePair<string, DataTypeEnum>[] WorkOrderFields =
        {
            new KeyValuePair<string, DataTypeEnum>("WOID", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("WOSystemType", DataTypeEnum.adInteger),
            new KeyValuePair<string, DataTypeEnum>("WOEngineSN", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("Name", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("SysType", DataTypeEnum.adInteger),
            new KeyValuePair<string, DataTypeEnum>("CustomerName", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("VUnitNumber", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("SerialNo", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("CSSJobId", DataTypeEnum.adVarWChar),
            new KeyValuePair<string, DataTypeEnum>("RepairDate", DataTypeEnum.adDate),
            new KeyValuePair<string, DataTypeEnum>("ModifiedDate", DataTypeEnum.adDate)
        };

        private readonly string legacyWorkOrdersPath;
        private readonly string workOrdersPath;
        private bool migrated;

        /// <summary>
        /// The stores of the suite: LegacyWorkOrders.xml and WorkOrders.xml in Torlalor\WorkOrders
        /// under the common application data folder.
        /// </summary>
        public WOPorting()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "WorkOrders", "LegacyWorkOrders.xml"),
                   Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "WorkOrders", "WorkOrders.xml"))
        {
        }

        public WOPorting(string legacyWorkOrdersPath, string workOrdersPath)
        {
            this.legacyWorkOrdersPath = legacyWorkOrdersPath;
            this.workOrdersPath = workOrdersPath;
        }

        /// <summary>
        /// Logs the task's header and message, then ports the work orders. A failure (no legacy
        /// store, a work order without its fields) is logged and leaves the migration not done.
        /// </summary>
        public void WOPortingTask(string header, string message)
        {
            Logger.Log(MessageType.Info, header + ": " + message);
            migrated = false;
            try
            {
                Recordset legacy = new Recordset();
                legacy.Open(legacyWorkOrdersPath);
                Recordset workOrders = new Recordset();
                if (File.Exists(workOrdersPath))
                {
                    workOrders.Open(workOrdersPath);
                }
                else
                {
                    foreach (KeyValuePair<string, DataTypeEnum> field in WorkOrderFields)
                    {
                        workOrders.Fields.Append(field.Key, field.Value);
                    }
                    workOrders.Open();
                }

                HashSet<string> present = new HashSet<string>();
                for (workOrders.MoveFirst(); !workOrders.EOF; workOrders.MoveNext())
                {
                    present.Add(Convert.ToString(workOrders.Fields["WOID"].Value));
                }
                int ported = 0;
                for (legacy.MoveFirst(); !legacy.EOF; legacy.MoveNext())
                {
                    if (present.Add(Convert.ToString(legacy.Fields["WOID"].Value)))
                    {
                        workOrders.AddNew();
                        foreach (KeyValuePair<string, DataTypeEnum> field in WorkOrderFields)
                        {
                            workOrders.Fields[field.Key].Value = legacy.Fields[field.Key].Value;
                        }
                        workOrders.Update();
                        ported++;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(workOrdersPath)));
                workOrders.Save(workOrdersPath, PersistFormatEnum.adPersistXML);
                migrated = true;
                Logger.Log(MessageType.Info, "Work orders ported: " + ported + " of " + legacy.RecordCount + ".");
            }
            catch (COMException exception)
            {
                Logger.Log(MessageType.Error, "Porting the work orders of " + legacyWorkOrdersPath + " failed: " + exception.Message);
            }
        }

        /// <summary>True when the last porting task ported every work order.</summary>
        public bool MigrationStatus()
        {
            return migrated;
        }
    }
}
