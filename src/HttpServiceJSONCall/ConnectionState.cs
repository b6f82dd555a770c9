/*
 * Mutable holder for one request's connection status, a retry-cancel flag and a status code that
 * starts at 0.
 */
using UnityEngine;

namespace HttpServiceJSONCall
{
    public class ConnectionState
    {
        public ConnectionStateStatus Status;
        public bool CancelRetry;
        public int StatusCode = 0;
    }
}
