/*
 * Holds one command queued for the serial worker: the request bytes sent first, the dataOut frames
 * sent after it, the first reply payload in response, later reply frames in dataIn, and the last
 * ReadFromProg result in codeResponse. Its status moves from waiting, to in progress, to success
 * or error through the setters.
 */
using System.Collections.Generic;

namespace NANDLite
{
    public class CommandItem
    {
        public byte[] request;
        public byte[] response;
        public int codeResponse;
        public List<byte[]> dataOut;
        public List<byte[]> dataIn;
        StatusCommand status;
        public bool displayed;

        public CommandItem(byte[] _request)
        {
            this.request = _request;
            this.dataOut = new List<byte[]>();
            this.dataIn = new List<byte[]>();
            status = StatusCommand.WaitForQuery;
            displayed = false;
        }

        public void SetWaitToQuery()
        {
            this.status = StatusCommand.WaitForQuery;
            displayed = false;
        }

        public void SetQueryInProgress()
        {
            this.status = StatusCommand.QueryInProgress;
        }

        public void SetQuerySuccess()
        {
            this.status = StatusCommand.QuerySuccess;
        }

        public void SetQueryError()
        {
            this.status = StatusCommand.QueryError;
        }

        public bool GetQueryEnd()
        {
            // True once the command has finished, with success or error, and only while displayed
            // is false; SetWaitToQuery clears displayed again.
            return ((status == StatusCommand.QuerySuccess) || (status == StatusCommand.QueryError)) && !displayed;
        }

        public bool GetQuerySuccess()
        {
            return (status == StatusCommand.QuerySuccess);
        }
    }
}
