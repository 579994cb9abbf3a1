/*
 * A list-view item that, besides its inherited string, holds a list that is set at construction or
 * with PatchToken and read through ComputeToken.
 */
namespace MusicTagWinApp.Exporters {
    class ParamTokenExporter : MusicTag.Candidates.IdentifierContainerCandidate {
        /// <summary>
        /// Stays null when the item is built with the parameterless or text constructor.
        /// </summary>
        System.Collections.ArrayList _Configuration;

        public ParamTokenExporter()
        {
        }

        public ParamTokenExporter(string value) : 
                this()
        {
            Text = value;
        }

        public ParamTokenExporter(System.Collections.ArrayList param) : 
                this()
        {
            _Configuration = param;
        }

        public System.Collections.ArrayList ComputeToken()
        {
            return _Configuration;
        }

        public void PatchToken(System.Collections.ArrayList ident)
        {
            this._Configuration = ident;
        }
    }
}
