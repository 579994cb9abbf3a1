/*
 * Groups five public string fields and two int fields with no logic; unset strings stay null, ints
 * zero.
 */
namespace MusicTag.Polices
{
    class AuthenticationTemplate
    {
        public string _PoolTemplate;
        public string visitorTemplate;
        public string _AnnotationTemplate;
        public string _RepositoryTemplate;
        public string tagTemplate;
        public int m_DispatcherTemplate;
        public int wrapperTemplate;

    }
}
