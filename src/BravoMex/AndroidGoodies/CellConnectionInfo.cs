/*
 * Holds a cell connection status, a timestamp and a registration flag as public fields, and
 * formats all three into one readable line.
 */
using System;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public class CellConnectionInfo
    {
        public CellInfo.Connection cellConnectionStatus;
        public long timeStamp;
        public bool isRegistered;
       
        public override string ToString()
        {
            return String.Format( "Cell connection status: {0}, Time stamp: {1}, is registered - {2}", cellConnectionStatus, timeStamp, isRegistered);
        }
    }
}
