// Stand-in for the HSUCF framework's T2 message-bus client (HSUCF.Communication), which no registry serves.
// The back-end server behind T2 is not rebuilt: each request goes to the server delegate that the host attaches.
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace HSUCF.Communication
{
    /// <summary>
    /// The back end: answers one request (function number, keys, values) with a table, or throws T2Exception.
    /// </summary>
    public delegate DataTable T2Server(int functionId, List<string> keys, List<object> values);

    public delegate void OnReceivedDataTableDelegate(DataTable table);

    public interface IT2ESBMessage
    {
        int SystemNo { get; set; }

        byte[] MsgBody { get; set; }
    }

    public class T2Exception : Exception
    {
        public T2Exception(string errorInfo) : base(errorInfo)
        {
            ErrorInfo = errorInfo;
        }

        public string ErrorInfo { get; private set; }
    }

    public class T2Connection
    {
        private class EsbMessage : IT2ESBMessage
        {
            public int FunctionId;

            public int SystemNo { get; set; }

            public byte[] MsgBody { get; set; }
        }

        /// <summary>
        /// The server that answers requests; with none attached the connection is not Connected.
        /// </summary>
        public T2Server Server { get; set; }

        public bool Connected
        {
            get { return Server != null; }
        }

        public IT2ESBMessage GetT2Esbmsg(int functionId)
        {
            return new EsbMessage { FunctionId = functionId };
        }

        /// <summary>
        /// The routing arguments have no meaning without a real bus and are ignored.
        /// </summary>
        public IT2ESBMessage GetT2Esbmsg(int functionId, int branchNo, int systemNo, int subSystemNo, int companyId)
        {
            return GetT2Esbmsg(functionId);
        }

        /// <summary>
        /// Frees the message's body; a null message is allowed.
        /// </summary>
        public void ReleaseT2Esbmsg(IT2ESBMessage msg)
        {
            if (msg != null)
            {
                msg.MsgBody = null;
            }
        }

        /// <summary>
        /// Asks the server and waits up to timeout ms. A T2Exception is packed into the message's body
        /// as an error_info row, then rethrown.
        /// </summary>
        public DataTable GetDataTable(IT2ESBMessage msg, List<string> keys, List<object> values, object reserved, int timeout)
        {
            try
            {
                Task<DataTable> call = Ask(msg, keys, values);
                if (!call.Wait(timeout))
                {
                    throw new T2Exception("T2请求超时");
                }
                return call.Result;
            }
            catch (Exception ex) when (ex is T2Exception || ex.InnerException is T2Exception)
            {
                T2Exception t2ex = ex as T2Exception ?? (T2Exception)ex.InnerException;
                msg.MsgBody = PackError(t2ex);
                throw t2ex;
            }
        }

        /// <summary>
        /// Answers the callback, if any, on another thread; a failed request answers null.
        /// </summary>
        public void AsyncGetDataTable(IT2ESBMessage msg, OnReceivedDataTableDelegate callback, List<string> keys, List<object> values)
        {
            Ask(msg, keys, values).ContinueWith(call =>
            {
                if (callback != null)
                {
                    callback(call.Status == TaskStatus.RanToCompletion ? call.Result : null);
                }
            });
        }

        public IT2UnPacker GetT2UnPacker(byte[] bytes)
        {
            return bytes == null ? null : new T2UnPacker(bytes);
        }

        /// <summary>
        /// The stand-in's unpacker holds only managed memory, so there is nothing to give back.
        /// </summary>
        public void ReleaseT2UnPacker(IT2UnPacker unpacker)
        {
        }

        private Task<DataTable> Ask(IT2ESBMessage msg, List<string> keys, List<object> values)
        {
            T2Server server = Server;
            if (server == null)
            {
                throw new T2Exception("T2未连接");
            }
            int functionId = ((EsbMessage)msg).FunctionId;
            return Task.Run(() => server(functionId, keys, values));
        }

        private static byte[] PackError(T2Exception ex)
        {
            DataTable table = new DataTable();
            table.Columns.Add("error_info");
            table.Rows.Add(ex.ErrorInfo);
            return T2Packer.Pack(table);
        }
    }
}
