/*
 * Holds a status listener, two string lists and two JSON arrays, and exposes each through a getter
 * that returns the stored object itself rather than a copy. ReadModel joins the first list with
 * the configured artist connector, and RestartModel joins the second list one item per line.
 * Because each join reads through its getter, changes made by callers to the returned lists show
 * up in later joins.
 */
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MusicTagWinApp.Exporters
{
    class ProcessTokenExporter
    {
        public long _DicInterceptor;

        public string decoratorInterceptor;

        public string m_PredicateInterceptor;

        public int? errorInterceptor;

        public string m_AttributeInterceptor;

        public long? m_SpecificationInterceptor;

        public long? m_BridgeInterceptor;

        private readonly StatusTagListener _RepositoryInterceptor;

        private readonly List<string> collectionInterceptor;

        private readonly List<string> printerInterceptor;

        private readonly JArray _ProductInterceptor;

        private readonly JArray _BaseInterceptor;

        public string _StateInterceptor;

        public StatusTagListener PatchModel()
        {
            return _RepositoryInterceptor;
        }

        public List<string> CollectModel()
        {
            return collectionInterceptor;
        }

        public List<string> ExcludeModel()
        {
            return printerInterceptor;
        }

        public JArray FillModel()
        {
            return _ProductInterceptor;
        }

        public JArray MoveModel()
        {
            return _BaseInterceptor;
        }

        /// <summary>
        /// Puts the connector before every item except when nothing has been written yet, so ["A",
        /// "B"] gives "A", connector, "B", and an empty list gives "". A leading empty string adds
        /// no connector before the next item.
        /// </summary>
        public string ReadModel()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string current in CollectModel())
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Settings.Default.ConnectorsArtists);
                }
                stringBuilder.Append(current);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Joins with "\n" using the same length test as ReadModel, so an empty first entry also
        /// drops the first newline.
        /// </summary>
        public string RestartModel()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string current in ExcludeModel())
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append("\n");
                }
                MoveServer(stringBuilder, current);
            }
            return stringBuilder.ToString();
        }

        internal static bool InitServer()
        {
            return true;
        }

        internal static bool GetServer()
        {
            return false;
        }

        /// <summary>
        /// Casts both arguments, so a non-StringBuilder first argument or non-string second
        /// argument throws InvalidCastException.
        /// </summary>
        internal static object MoveServer(object a, object b)
        {
            return ((StringBuilder)a).Append((string)b);
        }
    }
}
