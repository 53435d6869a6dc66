// Stand-in for the HSUCF framework's T2 packer and unpacker (HSUCF.Communication), which no registry serves.
// A packed table is the stand-in's own plain format: the DataTable's XML with its schema.
using System.Data;
using System.IO;

namespace HSUCF.Communication
{
    public interface IT2UnPacker
    {
        bool IsEmpty { get; }

        DataTable ToDataTable();

        string GetStr(string name);
    }

    public class T2UnPacker : IT2UnPacker
    {
        private readonly DataTable table = new DataTable();

        public T2UnPacker(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                table.ReadXml(new MemoryStream(bytes));
            }
        }

        /// <summary>
        /// True when the packet holds no row.
        /// </summary>
        public bool IsEmpty
        {
            get { return table.Rows.Count == 0; }
        }

        public DataTable ToDataTable()
        {
            return table;
        }

        /// <summary>
        /// The named column of the first row as text; null when there is no such row or column.
        /// </summary>
        public string GetStr(string name)
        {
            if (IsEmpty || !table.Columns.Contains(name))
            {
                return null;
            }
            return table.Rows[0][name].ToString();
        }
    }

    public static class T2Packer
    {
        /// <summary>
        /// Packs a table, e.g. a nested table that the server puts in a column of its reply.
        /// </summary>
        public static byte[] Pack(DataTable table)
        {
            if (string.IsNullOrEmpty(table.TableName))
            {
                table.TableName = "t2";
            }
            MemoryStream stream = new MemoryStream();
            table.WriteXml(stream, XmlWriteMode.WriteSchema);
            return stream.ToArray();
        }
    }
}
