/*
 * Holds five public status fields, two numeric and three text, with an empty constructor, so
 * callers set and read them directly.
 */
using System.Runtime.CompilerServices;

namespace MusicTag.Consumers
{
  internal class InvocationStatus
  {
    public long m_FactoryStatus;
    public string m_SetterStatus;
    public string _CollectionStatus;
    public long? eventStatus;
    public string filterStatus;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public InvocationStatus()
    {
    }
  }
}
