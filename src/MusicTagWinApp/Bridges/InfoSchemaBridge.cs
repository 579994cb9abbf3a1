/*
 * Keeps one mock instance and two string lists, and hands out the same list objects so callers can
 * fill them. It then joins each list into one string, with "/" between items for one list and
 * newlines for the other. The settable properties are not read here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MusicTagWinApp.Bridges
{
    class InfoSchemaBridge
    {
        /// <summary>
        /// Created once per bridge, so RegisterConsumer returns this same instance on every call.
        /// </summary>
        private readonly MusicTag.Mocks.PoolIdentifierMock serializerModel = new MusicTag.Mocks.PoolIdentifierMock();

        public long paramsModel { get; set; }

        public string m_IteratorModel { get; set; }

        public string m_GlobalModel { get; set; }

        public int? _CustomerModel { get; set; }

        public string itemModel { get; set; }

        public MusicTag.Mocks.PoolIdentifierMock RegisterConsumer()
        {
            return serializerModel;
        }

        private readonly List<string> m_FilterModel = new List<string>();

        /// <summary>
        /// Returns the live list, so items a caller adds here show up in DisableConsumer.
        /// </summary>
        public List<string> StartConsumer()
        {
            return m_FilterModel;
        }

        private readonly List<string> propertyModel = new List<string>();
        public List<string> TestConsumer()
        {
            return propertyModel;
        }

        public string DisableConsumer()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var s in StartConsumer())
            {
                // The separator goes before every item but the first, so ["a","b"] gives "a/b" and
                // an empty list gives "".
                if (sb.Length > 0)
                    sb.Append("/");

                sb.Append(s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Works like DisableConsumer, but over the TestConsumer list and with "\n" between items.
        /// </summary>
        public string ForgotConsumer()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var s in TestConsumer())
            {
                if (sb.Length > 0)
                    sb.Append("\n");

                sb.Append(s);
            }
            return sb.ToString();
        }
    }
}
