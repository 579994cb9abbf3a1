/*
 * A column header holding two images and a flag, used by drawers that pick one image per cell.
 * SearchQueue and SetupQueue return the images set by AddQueue and PushQueue.
 */
namespace MusicTagWinApp.Stubs {
    class Bridge : MusicTagWinApp.Common.Attribute {
        System.Drawing.Image _Test;

        System.Drawing.Image _Repository;

        /// <summary>
        /// Read and written only through QueryQueue and DefineQueue.
        /// </summary>
        bool collection;

        public Bridge()
        {
            // Starts the flag as false, and both images stay null until they are set.
            NewQueue();
        }

        void NewQueue()
        {
            collection = false;
        }

        public System.Drawing.Image SearchQueue()
        {
            return this._Test;
        }

        public void AddQueue(System.Drawing.Image item)
        {
            this._Test = item;
        }

        public System.Drawing.Image SetupQueue()
        {
            return this._Repository;
        }

        public void PushQueue(System.Drawing.Image info)
        {
            this._Repository = info;
        }

        public bool QueryQueue()
        {
            return collection;
        }

        public void DefineQueue(bool rejectitem)
        {
            collection = rejectitem;
        }
    }
}
