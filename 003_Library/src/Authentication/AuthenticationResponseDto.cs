/*
 * Shape of the token endpoint's reply, with property names matching its field names; Expires_In is
 * read as a number of seconds by TokenData.
 */
using System;

namespace Library.Authentication
{
    public sealed class AuthenticationResponseDto
    {
        public string Access_Token { get; set; }
        public string Error { get; set; }
        public Int32 Expires_In { get; set; }
        public string Refresh_Token { get; set; }
    }
}
