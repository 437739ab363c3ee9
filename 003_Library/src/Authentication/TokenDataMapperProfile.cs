using AutoMapper;
using Library.Users;

namespace Library.Authentication
{
    public sealed class TokenDataMapperProfile : Profile
    {
        public TokenDataMapperProfile()
        {
            CreateMap<AuthenticationResponseDto, TokenData>()
                  .ForMember(s => s.ExpiresAt, m => m.Ignore())
                  .ForMember(s => s.RefreshToken, m => m.Ignore())
                  .ForMember(s => s.Token, m => m.Ignore())
                  .ConstructUsing(s => new TokenData(s.Access_Token, s.Refresh_Token, s.Expires_In));
        }
    }
}
