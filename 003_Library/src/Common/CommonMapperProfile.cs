/*
 * Registers conversions from strings to int, long and decimal and from int to long. It also turns
 * date strings into nullable dates. The numeric conversions throw on unparsable text and turn a
 * null string into zero.
 */
using AutoMapper;
using System;

namespace Library.Common
{
    public sealed class CommonMapperProfile : Profile
    {
        public CommonMapperProfile()
        {
            CreateMap<string, int>().ConvertUsing(s => Convert.ToInt32(s));
            CreateMap<string, long>().ConvertUsing(s => Convert.ToInt64(s));
            CreateMap<int, long>().ConvertUsing(s => Convert.ToInt64(s));
            CreateMap<string, DateTime?>().ConvertUsing(s => ParseNullableDateTime(s));
            CreateMap<string, decimal>().ConvertUsing(s => Convert.ToDecimal(s));
        }

        /// <summary>
        /// Unparsable or null input gives null instead of throwing, for example "abc" becomes null.
        /// Parsing follows the current culture.
        /// </summary>
        private static DateTime? ParseNullableDateTime(string stringDate)
        {
            DateTime outputDate;
            if (DateTime.TryParse(stringDate, out outputDate))
                return outputDate;
            return null;
        }
    }
}
