/*
 * Declares an empty class in the DebugHelper namespace with no members.
 */
namespace DebugHelper
{
    public class MyClass
    {
    }
}
