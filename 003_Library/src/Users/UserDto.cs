/*
 * Raw user payload holding claims, an email and an underscore-prefixed id.
 */
using System.Collections.Generic;

namespace Library.Users
{
	public sealed class UserDto
	{
		public IEnumerable<Claim> Claims { get; set; }
		public string Email { get; set; }
		public string _Id { get; set; }	
	}
}
