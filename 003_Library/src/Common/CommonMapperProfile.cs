using AutoMapper;
using System;

namespace Library.Common
{
    public sealed class CommonMapperProfile : Profile
    {
        protected override void Configure()
        {
            base.Configure();
            // The Convert methods throw on text that is not a number, so a bad wire value fails
            // the whole mapping.
            Mapper.CreateMap<string, int>().ConvertUsing(Convert.ToInt32);
            Mapper.CreateMap<string, long>().ConvertUsing(Convert.ToInt64);
            Mapper.CreateMap<int, long>().ConvertUsing(Convert.ToInt64);
            // Unparseable or null text maps to null instead of throwing.
            Mapper.CreateMap<string, DateTime?>().ConvertUsing(ParseNullableDateTime);
            Mapper.CreateMap<string, decimal>().ConvertUsing(Convert.ToDecimal);
        }

        private static DateTime? ParseNullableDateTime(string stringDate)
        {
            DateTime outputDate;
            if (DateTime.TryParse(stringDate, out outputDate))
                return outputDate;
            return null;
        }
    }
}
