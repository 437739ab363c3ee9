/*
 * Response that carries a sequence of notification preferences on top of the base response fields.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Notifications
{
	public sealed class NotificationPreferencesDto : CyretixResponseDto
	{
		public IEnumerable<NotificationPreferenceDto> Preferences { get; set; }
	}
}
