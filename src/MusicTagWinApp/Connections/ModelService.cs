/*
 * A section with two string fields and a list of string-to-string maps exposed as tracks.
 */
using System.Collections.Generic;

namespace MusicTagWinApp.Connections
{
    class ModelService
    {
        /// <summary>
        /// Readonly and handed out by the tracks getter itself, so callers add rows to this very
        /// list.
        /// </summary>
        private readonly List<Dictionary<string, string>> _TokenizerService = new List<Dictionary<string, string>>();
        public string _SpecificationService;
        public string _RuleService;
        public List<Dictionary<string, string>> tracks {
            get
            {
                return this._TokenizerService;
            }
        }
    }
}
