/*
 * AutoMapper profile that builds User from UserDto, taking Username from Email and Id from _Id;
 * claims are not carried over.
 */
using AutoMapper;

namespace Library.Users
{
	public sealed class UserMapperProfile : Profile
	{
		public UserMapperProfile()
		{
			CreateMap<UserDto, User>()
				.ForMember(d => d.Username, m => m.MapFrom(s => s.Email))
				.ForMember(d => d.Id, m => m.MapFrom(s => s._Id));
		}
	}
}
