/*
 * Street address fields shared by any entity that exposes a mailing address.
 */
namespace Library.Contacts
{
	public interface IAddressedEntity
	{
		string Address1 { get; set; }
		string Address2 { get; set; }
		string City { get; set; }
		string State { get; set; }
		string PostalCode { get; set; }
	}
}
