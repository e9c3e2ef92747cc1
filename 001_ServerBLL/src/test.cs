/*
 * Declares an internal class named test that has no members.
 */
namespace Server.BLL
{
    class test
    {
        
    }
}
