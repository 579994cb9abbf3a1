/*
 * A list-view item that also holds one image, which is given to a constructor or set with
 * CompareToken and returned by DeleteToken.
 */
namespace MusicTagWinApp.Instances {
    class PrinterFieldInstance : MusicTag.Candidates.IdentifierContainerCandidate {
        /// <summary>
        /// Null unless the image constructor or CompareToken supplied one.
        /// </summary>
        System.Drawing.Image task;

        public PrinterFieldInstance()
        {
        }

        public PrinterFieldInstance(string asset) : 
                this()
        {
            Text = asset;
        }

        public PrinterFieldInstance(System.Drawing.Image config) : 
                this()
        {
            task = config;
        }

        public System.Drawing.Image DeleteToken()
        {
            return task;
        }

        public void CompareToken(System.Drawing.Image info)
        {
            task = info;
        }
    }
}
