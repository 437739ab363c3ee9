/*
 * Async command that gets the current user and asks the game service for that user's calendar feed
 * URL. It then opens the URL on the device. The command parameter is ignored. It returns true once
 * all three awaited steps finish.
 */
using System.Threading.Tasks;
using Library.Games;
using Library.Users;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.iCal
{
    public sealed class GetiCalUrlCommand : AsyncCommand<bool>, IGetiCalUrlCommand
    {
        public GetiCalUrlCommand(IUserService userService, IGameService gameService, IDeviceWrapper device) : base(
            o => GetiCalUrlAsync(userService, gameService, device))
        {
        }

        static async Task<bool> GetiCalUrlAsync(IUserService userService, IGameService gameService,
            IDeviceWrapper device)
        {
            var user = await userService.GetSelf(false);
            var url = await gameService.GetiCalUrl(user);
            device.OpenUri(url);
            return true;
        }
    }
}
