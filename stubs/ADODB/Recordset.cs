// Stand-in for ADO (ADODB, msado15), the data access library whose recordsets carry the work
// orders and their images between the work-orders COM server and its clients; it cannot be had
// here. Only the members that the build and its jobs call: a disconnected recordset whose fields
// are appended before it is opened, whose records are added, read and walked with a current
// position, and which is saved to a file and opened from one (the stand-in's XML form).
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace ADODB
{
    /// <summary>The type of a field.</summary>
    public enum DataTypeEnum
    {
        adInteger = 3,
        adDate = 7,
        adBoolean = 11,
        adVarWChar = 202
    }

    /// <summary>The form a recordset is saved in.</summary>
    public enum PersistFormatEnum
    {
        adPersistADTG = 0,
        adPersistXML = 1
    }

    /// <summary>A set of records with a current position.</summary>
    public class Recordset
    {
        private DataTable table = new DataTable("Record");
        private int position;
        private bool open;

        public Recordset()
        {
            Fields = new Fields(this);
        }

        /// <summary>The fields of the recordset; their values are those of the current record.</summary>
        public Fields Fields { get; private set; }

        internal DataTable Table => table;

        internal DataRow CurrentRow
        {
            get
            {
                if (!open || EOF)
                {
                    throw new COMException("Either BOF or EOF is True, or the current record has been deleted.", unchecked((int)0x800A0BCD));
                }
                return table.Rows[position];
            }
        }

        /// <summary>Opens the recordset: from the file a recordset was saved to, or, with no source, on its appended fields.</summary>
        public void Open(object Source = null)
        {
            string path = Source as string;
            if (!string.IsNullOrEmpty(path))
            {
                if (!File.Exists(path))
                {
                    throw new COMException("File '" + path + "' not found.", unchecked((int)0x800A0BBA));
                }
                table = new DataTable();
                try
                {
                    table.ReadXml(path);
                }
                catch (Exception e) when (e is System.Xml.XmlException || e is InvalidOperationException)
                {
                    // What ADO raises for a file that holds no saved recordset.
                    throw new COMException("Recordset cannot be created. Source XML is incomplete or invalid.", unchecked((int)0x80004005));
                }
            }
            open = true;
            position = 0;
        }

        /// <summary>Saves every record and the fields' definitions to the file.</summary>
        public void Save(object Destination, PersistFormatEnum PersistFormat = PersistFormatEnum.adPersistADTG)
        {
            CheckOpen();
            table.AcceptChanges();
            table.WriteXml((string)Destination, XmlWriteMode.WriteSchema);
        }

        public void Close()
        {
            CheckOpen();
            open = false;
        }

        /// <summary>Adds an empty record and makes it the current one.</summary>
        public void AddNew()
        {
            CheckOpen();
            table.Rows.Add(table.NewRow());
            position = table.Rows.Count - 1;
        }

        /// <summary>Keeps the changes made to the current record.</summary>
        public void Update()
        {
            CurrentRow.AcceptChanges();
        }

        public void MoveFirst()
        {
            CheckOpen();
            position = 0;
        }

        public void MoveNext()
        {
            if (EOF)
            {
                throw new COMException("Either BOF or EOF is True, or the current record has been deleted.", unchecked((int)0x800A0BCD));
            }
            position++;
        }

        /// <summary>True when the position is past the last record.</summary>
        public bool EOF => position >= table.Rows.Count;

        public int RecordCount => table.Rows.Count;

        private void CheckOpen()
        {
            if (!open)
            {
                throw new COMException("Operation is not allowed when the object is closed.", unchecked((int)0x800A0E78));
            }
        }
    }

    /// <summary>The fields of a recordset.</summary>
    public class Fields
    {
        private readonly Recordset recordset;

        internal Fields(Recordset recordset)
        {
            this.recordset = recordset;
        }

        public int Count => recordset.Table.Columns.Count;

        /// <summary>The field by name or position.</summary>
        public Field this[object Index]
        {
            get
            {
                DataColumn column = Index is string name ? recordset.Table.Columns[name] : recordset.Table.Columns[Convert.ToInt32(Index)];
                if (column == null)
                {
                    throw new COMException("Item cannot be found in the collection corresponding to the requested name or ordinal.", unchecked((int)0x800A0CC1));
                }
                return new Field(recordset, column);
            }
        }

        /// <summary>Adds a field to a recordset not yet opened.</summary>
        public void Append(string Name, DataTypeEnum Type)
        {
            recordset.Table.Columns.Add(Name, Type == DataTypeEnum.adInteger ? typeof(int) : Type == DataTypeEnum.adDate ? typeof(DateTime) : Type == DataTypeEnum.adBoolean ? typeof(bool) : typeof(string));
        }
    }

    /// <summary>A field of the current record.</summary>
    public class Field
    {
        private readonly Recordset recordset;
        private readonly DataColumn column;

        internal Field(Recordset recordset, DataColumn column)
        {
            this.recordset = recordset;
            this.column = column;
        }

        public string Name => column.ColumnName;

        public object Value
        {
            get { return recordset.CurrentRow[column]; }
            set { recordset.CurrentRow[column] = value ?? DBNull.Value; }
        }
    }
}
