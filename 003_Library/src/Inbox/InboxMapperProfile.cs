/*
 * Maps announcement and email DTOs from search results, overviews and details into inbox items,
 * and maps inbox overviews back into email detail requests. Each search result converts through
 * the mapper's own overview map for its contained collection, so the overview rules apply to every
 * item. Detail maps set IsHtml with a tag regex, and an after-map step decodes HTML entities only
 * when the message was judged to be plain text.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using AutoMapper;

namespace Library.Inbox
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class InboxMapperProfile : Profile
    {
        /// <summary>
        /// Matches a '&lt;', one or more characters that are not '&gt;', then '&gt;'. For example,
        /// "Hi &lt;b&gt;x&lt;/b&gt;" matches, but "3 &lt; 4" does not.
        /// </summary>
        const string TAG_DETECTOR_REGEX = @"<[^>]+>";

        /// <summary>
        /// Ignored members are left unset by the mapper. AutoMapper configuration validation also
        /// skips them.
        /// </summary>
        public InboxMapperProfile()
        {
            //============================================================
            // Announcements

            // Searchresult -> Inbox items
            CreateMap<AnnouncementSearchResultDto, IEnumerable<InboxItemOverview>>()
                  .ConvertUsing((dto, _, ctx) => ctx.Mapper.Map<IEnumerable<InboxItemOverview>>(dto.Announcements));

            // Overview
            CreateMap<AnnouncementOverviewDto, InboxItemOverview>()
                  .ForMember(d => d.Date, m => m.MapFrom(s => s.DatePosted))
                  .ForMember(d => d.Message, m => m.MapFrom(s => s.Announcement))
                  .ForMember(d => d.From, m => m.MapFrom(s => s.GroupId))
                  .ForMember(d => d.Origin, m => m.MapFrom(_ => InboxOrigin.Announcement))
                  .ForMember(d => d.Source, m => m.Ignore())
                  .ForMember(d => d.Subject, m => m.Ignore())
                  .ForMember(d => d.IsUnread, m => m.Ignore());

            // Details
            CreateMap<AnnouncementDetailsDto, InboxItemDetails>()
                  .ForMember(d => d.Message, m => m.MapFrom(s => s.Announcement))
                  .ForMember(d => d.From, m => m.MapFrom(s => s.Group + " - " + s.PostedBy))
                  .ForMember(d => d.IsHtml, m => m.MapFrom(s => IsMessageHtml(s.Announcement)))
                  .ForMember(d => d.Subject, m => m.Ignore())
                  .AfterMap(DecodeHtmlEntities);

            //============================================================
            // Emails

            // Searchresult -> Inbox items
            CreateMap<EmailSearchResultDto, IEnumerable<InboxItemOverview>>()
                  .ConvertUsing((dto, _, ctx) => ctx.Mapper.Map<IEnumerable<InboxItemOverview>>(dto.Emails));

            // Overview
            CreateMap<EmailOverviewDto, InboxItemOverview>()
                  .ForMember(d => d.Message, m => m.MapFrom(s => s.Body))
                  .ForMember(d => d.IsTruncated, m => m.MapFrom(s => s.TruncatedMessage))
                  .ForMember(d => d.Origin, m => m.MapFrom(_ => InboxOrigin.Email))
                  .ForMember(d => d.IsUnread, m => m.Ignore());
            
            // Details
            CreateMap<EmailDetailsDto, InboxItemDetails>()
                  .ForMember(d => d.Message, m => m.MapFrom(s => s.Body))
                  .ForMember(d => d.IsHtml, m => m.MapFrom(s => IsMessageHtml(s.Body)))
                  .AfterMap(DecodeHtmlEntities);

            // Request 
            CreateMap<InboxItemOverview, EmailDetailsRequestDto>();
        }

        /// <summary>
        /// These overloads fit AfterMap's (source, destination) shape. The source argument is
        /// unused.
        /// </summary>
        static void DecodeHtmlEntities(AnnouncementDetailsDto announcement, InboxItemDetails inboxItem)
        {
            DecodeHtmlEntities(inboxItem);
        }

        static void DecodeHtmlEntities(EmailDetailsDto email, InboxItemDetails inboxItem)
        {
            DecodeHtmlEntities(inboxItem);
        }

        static void DecodeHtmlEntities(InboxItemDetails inboxItem)
        {
            // IsHtml must already be set when this runs, which holds because AfterMap runs after
            // member mapping. For example, a plain message "Tom &amp; Jerry" becomes "Tom &
            // Jerry".
            if (!inboxItem.IsHtml)
            {
                // If message is Html, we'll let the viewer escape it
                inboxItem.Message = WebUtility.HtmlDecode(inboxItem.Message);
            }
        }

        static bool IsMessageHtml(string message)
        {
            // A null message counts as plain text, so DecodeHtmlEntities is then applied to it.
            if (message == null) return false;
            return new Regex(TAG_DETECTOR_REGEX).IsMatch(message);
        }

    }
}
