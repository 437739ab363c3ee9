/*
 * A single type and value pair attached to a user.
 */
using System;

namespace Library.Users
{
	public sealed class Claim
	{
		public string Type { get; set; }
		public string Value { get; set; }
	}
}
