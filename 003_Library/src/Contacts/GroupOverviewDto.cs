/*
 * Transfer shape of a group, whose id property is named _id.
 */
namespace Library.Contacts
{
    public sealed class GroupOverviewDto
    {
        public string _id { get; set; }
        public string Name { get; set; }
    }
}
