/*
 * Empty base type that MessageBus requires of every event.
 */
namespace PistiClub
{
    public abstract class PcEvent
    {
    }

}
