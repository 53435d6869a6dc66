using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using COM.Model;
using HSUCF.WPF.Core;
using Xunit;

// The tests share the static T2 connection and GlobalData, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace COM.Tests
{
    /// <summary>
    /// Base of the T2 tests: a fresh session, no server attached, and the log lines of the test.
    /// </summary>
    public abstract class T2TestBase : IDisposable
    {
        private readonly LogCapture log = new LogCapture();

        protected T2TestBase()
        {
            UcfContext.T2.Server = null;
            GlobalData.UserId = "U1";
            GlobalData.OperatorList.Clear();
            Trace.Listeners.Add(log);
        }

        protected List<string> LogLines
        {
            get { return log.Lines; }
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(log);
            UcfContext.T2.Server = null;
        }

        protected static DataTable Table(string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < columns.Length; i++)
            {
                table.Columns.Add(columns[i], rows.Length > 0 && rows[0][i] != null ? rows[0][i].GetType() : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        private class LogCapture : TraceListener
        {
            public readonly List<string> Lines = new List<string>();

            public override void Write(string message)
            {
                lock (Lines)
                {
                    Lines.Add(message);
                }
            }

            public override void WriteLine(string message)
            {
                Write(message);
            }
        }
    }
}
