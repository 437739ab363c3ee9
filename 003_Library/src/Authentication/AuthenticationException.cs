/*
 * Exception with one fixed user-facing message asking for a new login, optionally wrapping the
 * error that caused the failure.
 */
using System;

namespace Library.Authentication
{
    public sealed class AuthenticationException : Exception
    {
        private const string AUTHENTICATION_FAILURE_MESSAGE = "Authentication failed. Please log in again.";

        public AuthenticationException(Exception e) : base(AUTHENTICATION_FAILURE_MESSAGE, e)
        {
        }

        public AuthenticationException() : base(AUTHENTICATION_FAILURE_MESSAGE)
        {
        }
    }
}
