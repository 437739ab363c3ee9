/*
 * Tells AutoMapper to build TokenData through its constructor so the expiry is computed there. The
 * three target members are ignored because their setters are private and the constructor already
 * sets them.
 */
using AutoMapper;
using Library.Users;

namespace Library.Authentication
{
    public sealed class TokenDataMapperProfile : Profile
    {
        public TokenDataMapperProfile()
        {
            CreateMap<AuthenticationResponseDto, TokenData>()
                  .ForMember(d => d.ExpiresAt, m => m.Ignore())
                  .ForMember(d => d.RefreshToken, m => m.Ignore())
                  .ForMember(d => d.Token, m => m.Ignore())
                  .ConstructUsing(s => new TokenData(s.Access_Token, s.Refresh_Token, s.Expires_In));
        }
    }
}
