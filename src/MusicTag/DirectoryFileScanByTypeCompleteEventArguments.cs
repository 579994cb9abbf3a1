/*
 * Carries a finished scan's success and cancellation flags together with the found file paths.
 */
using System;
using System.Collections.Generic;

namespace MusicTag
{
    public class DirectoryFileScanByTypeCompleteEventArguments : EventArgs
    {
        public bool Status;
        public bool Cancelled;

        public List<string> Files;

    }
}
