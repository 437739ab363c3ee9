/*
 * Declares a group-response type with no members of its own.
 */
using Library.Common;

namespace Library.Contacts
{
    public class GetGroupsResponseDto
    {
    }
}
