/*
 * Two field-only data holders. SpecificationPrinterTemplate holds strings, optional numbers and a
 * list of CollectionService entries, and neither class has methods, so callers fill and read the
 * fields directly.
 */
using System.Collections.Generic;

namespace MusicTag.Templates
{
    // Info.json内のattributes, extends, mixins内の情報
    class CollectionService
    {
        public long singletonService;
        public string m_TestsService;
        public string _MerchantService;
        public string _AttrService;
    }

    // Info.json全体
    class SpecificationPrinterTemplate
    {
        public string m_MapperService;
        public string _AuthenticationService;
        public string m_PoolService;
        public string _VisitorService;
        public string annotationService;
        public string repositoryService;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add entries without a null
        /// check.
        /// </summary>
        public List<CollectionService> m_SerializerService = new List<CollectionService>();
        public string m_TagService;
        /// <summary>
        /// Nullable, so a missing value stays distinct from 0; the same holds for _WrapperService
        /// and m_PolicyService.
        /// </summary>
        public int? dispatcherService;
        public int? _WrapperService;
        public string configService;
        public string _ComparatorService;
        public string systemService;
        public long? m_PolicyService;
        public string m_SchemaService;
        public string _PageService;
        public string _CallbackService;
        public string _ParamsService;
        public string m_StubService;
        public int m_PublisherService;
        public string mappingService;
    }
}
