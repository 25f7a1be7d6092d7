/*
 * Declares an abstract DB subclass that adds no members.
 */
namespace DBAccess
{
    public abstract class OLEDB : DB
    {
    }
}
