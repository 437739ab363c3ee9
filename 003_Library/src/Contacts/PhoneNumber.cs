/*
 * Phone number with a type label and the number, both kept as strings.
 */
namespace Library.Contacts
{
    public class PhoneNumber
    {
        public string Type { get; set; }
        public string Number { get; set; }
    }
}
