/*
 * Transfer shape of a phone number with the same Type and Number fields as PhoneNumber.
 */
namespace Library.Contacts
{
    public class PhoneNumberDto
    {
        public string Type { get; set; }
        public string Number { get; set; }
    }
}
