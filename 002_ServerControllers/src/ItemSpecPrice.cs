/*
 * Declares an empty controller class with no fields or methods.
 */
using Server.Model;

namespace Server.Controllers
{
    public class ItemSpecPrice
    {
    }
}
