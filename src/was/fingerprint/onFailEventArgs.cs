/*
 * Carries failure details for an event: an ErrorTypes code, an optional file path, an EndOfThread
 * flag and a caller-set operation identifier.
 */
using System;

namespace was.fingerprint
{
    public class OnFailEventArgs : EventArgs
    {
        public OnFailEventArgs(string Path, ErrorTypes ErrorCode)
        {
            ErrorType = ErrorCode;
            FilePath = Path;
        }

        /// <summary>
        /// For failures with no file, FilePath stays null.
        /// </summary>
        public OnFailEventArgs(ErrorTypes ErrorCode)
        {
            ErrorType = ErrorCode;
            FilePath = null;
        }

        /// <summary>
        /// All fields keep their defaults until assigned.
        /// </summary>
        public OnFailEventArgs()
        {
        }

        public ErrorTypes ErrorType;
        public string FilePath;
        public bool EndOfThread;

        public object OperationIdentifier { get; set; }
    }
}
