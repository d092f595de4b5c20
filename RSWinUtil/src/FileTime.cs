/*
 * Declares an empty public class FileTime with no members.
 */
namespace RSWinUtil
{
    public class FileTime
    {
    }
}
